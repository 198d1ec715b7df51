/*
 * Fills one slideshow panel from a slide model and the image object that SlideshowNavigation
 * prepared, using an Image for sprites and a RawImage for textures. A texture that is not a
 * RenderTexture is sized to fill the canvas width, or inset from the sides when that would exceed
 * the canvas height. Description visibility goes through an Animator bool, so Start must assign
 * anim before SetDescriptionVisibility is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SlideshowSlide : MonoBehaviour {
  public GameObject DescriptionPanel;
  public Image HeroImage;
  public RawImage HeroImageRaw;
  public Text Title;
  public Text Description;
  public Text PhotoCredit;

  protected Animator anim;

  void Awake () {
  }

  void Start () {
    anim = transform.GetComponent<Animator>();
    if(!Globals.Instance.IsSlideshowTextShown) {
      SetDescriptionVisibility(false);
    }
  }

  void Update () {
  }

  public void LoadSlide(SlideshowSlideModel slide, Object slideImage) {
    Title.gameObject.SetActive(slide.IsTitleDisplayed);
    Title.text = slide.Title;
    Description.text = slide.Description;
    // A null or empty credit clears the label rather than showing a bare prefix.
    if(string.IsNullOrEmpty(slide.PhotoCredit)) {
      PhotoCredit.text = string.Empty;
    } else {
      PhotoCredit.text = "Photo credit: " + slide.PhotoCredit;
    }
    loadSlideImage(slideImage);
  }

  public void SetDescriptionVisibility(bool isEnabled) {
    anim.SetBool("IsDescriptionVisible", isEnabled);
  }

  /// <summary>
  /// An object that is neither a Sprite nor a Texture, null included, changes nothing, and the
  /// previous image stays shown.
  /// </summary>
  void loadSlideImage(Object slideImage) {
    Sprite sprite = slideImage as Sprite;
    if(sprite != null) {
      HeroImage.sprite = sprite;
      HeroImage.gameObject.SetActive(true);
      HeroImageRaw.gameObject.SetActive(false);
    } else {
      Texture texture = slideImage as Texture;
      if(texture != null) {
        HeroImageRaw.texture = texture;
        // A RenderTexture is stretched over the whole parent rect instead of being fitted to its
        // aspect ratio.
        if(texture is RenderTexture) {
          HeroImageRaw.rectTransform.anchorMin = Vector2.zero;
          HeroImageRaw.rectTransform.anchorMax = Vector2.one;
        } else {
          setToFillWidth(texture, HeroImageRaw.rectTransform);
        }
        HeroImage.gameObject.SetActive(false);
        HeroImageRaw.gameObject.SetActive(true);
      }
    }
  }

  [ContextMenu("Repaint")]
  void Repaint() {
    if(HeroImageRaw == null || HeroImageRaw.texture == null) { return; }
    setToFillWidth(HeroImageRaw.texture, HeroImageRaw.rectTransform);
  }

  void setToFillWidth(Texture texture, RectTransform rectTransform) {
    // Takes the height at full canvas width. For example, a 1000x1600 canvas and a 2000x4000
    // texture give 2000, which is above 1600, so the height caps at 1600, the width becomes 800,
    // and xScaleDown = (1000-800)/1000/2 = 0.1 is passed to xDelta for each side.
    float anchoredHeight = ScreenMetrics.CanvasScaler.x * texture.height / texture.width;
    if(anchoredHeight > ScreenMetrics.CanvasScaler.y) {
      anchoredHeight = ScreenMetrics.CanvasScaler.y;
      float anchoredWidth = ScreenMetrics.CanvasScaler.y * texture.width / texture.height;
      float xScaleDown = (ScreenMetrics.CanvasScaler.x - anchoredWidth) / ScreenMetrics.CanvasScaler.x / 2f;
      resetAnchorXMinMax(rectTransform);
      rectTransform.anchorMin = rectTransform.anchorMin.xDelta(xScaleDown);
      rectTransform.anchorMax = rectTransform.anchorMax.xDelta(-xScaleDown);
    } else {
      resetAnchorXMinMax(rectTransform);
    }
    // The width comes entirely from the anchors (sizeDelta.x is 0), while the height is an
    // absolute value.
    rectTransform.sizeDelta = new Vector2(0, anchoredHeight);
  }

  void resetAnchorXMinMax(RectTransform rectTransform) {
    rectTransform.anchorMin = new Vector2(0, rectTransform.anchorMin.y);
    rectTransform.anchorMax = new Vector2(1, rectTransform.anchorMax.y);
  }
}
