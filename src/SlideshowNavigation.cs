/*
 * Drives a three-panel slideshow in which the left, current and right slides move together under
 * drag and swipe gestures. When the index changes, the panels are shifted and reloaded with the
 * neighbouring slide data, then tweened back to zero. LoadSlideSet fills slides and the parallel
 * slideImages list, which loadSlideIndex reads by the same position, so it has to run before any
 * gesture is handled. Start calls it only when TestSlideshow is set. The shared panel offset is
 * read from slidesUi[0] and mirrored to the minimap.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class SlideshowNavigation : MonoBehaviour {
  [Tooltip("Should always be set to None. Use other values only for testing.")]
  public PageModel.SlideshowEnum TestSlideshow;
  public SlideshowSlide CurrentSlide;
  public SlideshowSlide LeftSlide;
  public SlideshowSlide RightSlide;
  public SlideshowMinimap Minimap;
  /// <summary>
  /// The order matters: index 0 stands for the position of all three panels, and setSlidesPositionX
  /// writes the same x to each of them.
  /// </summary>
  List<RectTransform> slidesUi; // Left, Current, Right
  List<SlideshowSlideModel> slides;
  List<Object> slideImages;
  int slideIndex;
  TouchGesture touch;
  Vector2 pointerStartPosition;

  /// <summary>
  /// This is the fraction of the canvas width a drag must pass on release to change slides; for a
  /// 1080-unit canvas the drag must pass about 745 units.
  /// </summary>
  float percentForNextSlide = 0.69f;

  void Start() {
    if(TestSlideshow != PageModel.SlideshowEnum.NoneSlideshow) {
      LoadSlideSet(TestSlideshow);
    }

    slidesUi = new List<RectTransform> {
      LeftSlide.transform as RectTransform,
      CurrentSlide.transform as RectTransform,
      RightSlide.transform as RectTransform
    };

    touch = new TouchGesture(new TouchGesture.GestureSettings {
      MinSwipeDist = 0.25f,
      PriorityGesture = TouchGesture.GestureEnum.Swipe
    });
    StartCoroutine(touch.MonitorHorizontalSwipes(onLeftSwipe, onRightSwipe));
    StartCoroutine(touch.MonitorHorizontalDrag(
      delta => { movePanelsBy(delta); },
      onDragRelease)
    );
  }

  void Update() {
  }

  public void LoadSlideSet(PageModel.SlideshowEnum slideshowSet) {
    slides = SlideshowSlideModel.AllSlides[slideshowSet];

    // Cache all the images beforehand for smoother loading
    int s = 0; 
    slideImages = new List<Object>();
    // When the near-needle cache holds a thumbnail for this set's location, that thumbnail becomes
    // the first image and the first slide is skipped in the loop below.
    if(Globals.Instance.Cache.NearNeedleThumb.ContainsKey((LocationEnum)slideshowSet)) {
      slideImages.Add(Globals.Instance.Cache.NearNeedleThumb[(LocationEnum)slideshowSet]);
      s++;
    }
    // A slide whose asset is neither a TextAsset nor a texture adds no image, which shifts every
    // later image against its slide.
    foreach(var slide in slides.Skip(s)) {
      // Each slide's path is tried in turn as a TextAsset of image bytes, then as a RenderTexture,
      // then as a Texture2D wrapped in a centred sprite at 100 pixels per unit.
      TextAsset slideAsset = Resources.Load(slide.ImagePath) as TextAsset;
      if(slideAsset != null) {
        slideImages.Add(Resource.ImageBytesToTexture(slide.ImagePath));
        continue;
      }
      RenderTexture renderTex = Resources.Load(slide.ImagePath) as RenderTexture;
      if(renderTex != null) {
        slideImages.Add(renderTex);
        continue;
      }
      Texture2D tex2D = Resources.Load<Texture2D>(slide.ImagePath);
      if(tex2D != null) {
        Sprite sprite = Sprite.Create(tex2D, new Rect(0f, 0f, tex2D.width, tex2D.height), new Vector2(.5f, .5f), 100);
        slideImages.Add(sprite);
        continue;
      }
    }

    Minimap.BuildMinimap(slides.Count);
    if(slides != null && slides.Count > 0) {
      loadSlideIndex(slideIndex);
    }
  }

  public void PointerDown() {
    pointerStartPosition = Input.mousePosition;
  }

  public void ToggleDescriptionText() {
    // A release farther than 0.2 inch from the press point (Screen.dpi * 0.2 pixels) counts as a
    // pan, not a tap, and leaves the text unchanged; PointerDown must record the start position
    // first.
    bool isSlidePan = Vector2.Distance(Input.mousePosition, pointerStartPosition) > Screen.dpi * 0.2f;
    if(isSlidePan) {
      return;
    }
    bool isDescriptionToggled = !Globals.Instance.IsSlideshowTextShown;
    Globals.Instance.IsSlideshowTextShown = isDescriptionToggled;
    CurrentSlide.SetDescriptionVisibility(isDescriptionToggled);
    LeftSlide.SetDescriptionVisibility(isDescriptionToggled);
    RightSlide.SetDescriptionVisibility(isDescriptionToggled);
  }

  /// <summary>
  /// Moves every panel by -factor. Dragging past the first or last slide clamps the panels at 0,
  /// and elsewhere they clamp at one canvas width either way, so a drag never reveals more than the
  /// adjacent panel.
  /// </summary>
  void movePanelsBy(float factor) {
    if(slideIndex == 0) {
      if(slidesUi[0].anchoredPosition.x >= 0 && factor < 0) {
        setSlidesPositionX(0f);
        return;
      }
    }
    if(slideIndex == slides.Count - 1) {
      if(slidesUi[0].anchoredPosition.x <= 0 && factor > 0) {
        setSlidesPositionX(0f);
        return;
      }
    }
    if(slidesUi[0].anchoredPosition.x >= ScreenMetrics.CanvasScaler.x && factor < 0) {
      setSlidesPositionX(ScreenMetrics.CanvasScaler.x);
      return;
    } else if(slidesUi[0].anchoredPosition.x <= -ScreenMetrics.CanvasScaler.x && factor > 0) {
      setSlidesPositionX(-ScreenMetrics.CanvasScaler.x);
      return;
    }
    var newPosX = slidesUi[0].anchoredPosition.x - factor;
    setSlidesPositionX(newPosX);
  }

  void onDragRelease() {
    // A negative offset means the panels moved left to reveal the right-hand slide, so it advances
    // like a left swipe. A drag short of the threshold tweens back to 0 over 0.2 s.
    if(slidesUi[0].anchoredPosition.x < -ScreenMetrics.CanvasScaler.x * percentForNextSlide) {
      onLeftSwipe();
    } else if(slidesUi[0].anchoredPosition.x > ScreenMetrics.CanvasScaler.x * percentForNextSlide) {
      onRightSwipe();
    } else {
      setSlidesPositionX(0f, 0.2f);
    }
  }

  /// <summary>
  /// With no duration the panels jump and the minimap follows the fractional offset; with a
  /// duration the panels tween and the minimap is set straight to the slide.
  /// </summary>
  void setSlidesPositionX(float position, float overSeconds = 0) {
    if(overSeconds <= 0) {
      slidesUi[2].anchoredPosition = new Vector2(position, 0);
      slidesUi[1].anchoredPosition = new Vector2(position, 0);
      slidesUi[0].anchoredPosition = new Vector2(position, 0);
      Minimap.SetMinimapPosition(slideIndex, slidesUi[1].anchoredPosition.x / ScreenMetrics.CanvasScaler.x);
    } else {
      LeanTween.move(slidesUi[0], new Vector2(position, 0), overSeconds);
      LeanTween.move(slidesUi[1], new Vector2(position, 0), overSeconds);
      LeanTween.move(slidesUi[2], new Vector2(position, 0), overSeconds);
      Minimap.SetMinimapPosition(slideIndex, 0);
    }
  }

  void onLeftSwipe() {
    if(slideIndex < slides.Count - 1) {
      incrementSlides(1);
    }
  }

  void onRightSwipe() {
    if(slideIndex > 0) {
      incrementSlides(-1);
    }
  }

  void incrementSlides(int increment) {
    // Shifts the panels one width back the other way so that, after the reload, the new current
    // slide sits where its old neighbour was, less an 8% overshoot. For example, width 1000,
    // increment 1, from -700: -700 + 1000 - 80 = 220, then a tween to 0.
    float positionAfterIncrement = slidesUi[0].anchoredPosition.x + increment * ScreenMetrics.CanvasScaler.x;
    // Overshoot
    positionAfterIncrement -= increment * ScreenMetrics.CanvasScaler.x * 0.08f;
    setSlidesPositionX(positionAfterIncrement);
    slideIndex += increment;
    loadSlideIndex(slideIndex);
    setSlidesPositionX(0, 0.2f);
  }

  /// <summary>
  /// The side panels are reloaded only when a neighbour exists; at either end they keep their old
  /// content, which the clamping in movePanelsBy keeps out of view.
  /// </summary>
  void loadSlideIndex(int index) {
    // Current
    CurrentSlide.LoadSlide(slides[index], slideImages[index]);
    if(index > 0) {
      LeftSlide.LoadSlide(slides[index - 1], slideImages[index - 1]);
    }
    if(index < slides.Count - 1) {
      RightSlide.LoadSlide(slides[index + 1], slideImages[index + 1]);
    }
    Minimap.SetMinimapPosition(slideIndex, 0);
  }

  /// <summary>
  /// Drops the cached image references, then asks Unity to unload assets that are no longer
  /// referenced.
  /// </summary>
  void OnDestroy() {
    slideImages.Clear();
    System.GC.Collect();
    Resources.UnloadUnusedAssets();
  }
}
