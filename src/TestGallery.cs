/*
 * Builds a grid of thumbnails from the .jpg files in the persistent "thumb" folder and opens a
 * slideshow at the one tapped. Start sizes the cells, reads the file names into a list it shares
 * with the slideshow, then creates one thumb per file. A thumb's Click looks its name up in that
 * list to set the slide index, and ShareImage reads that index back to pick the file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class TestGallery : MonoBehaviour {
	public TestGalleryThumb ThumbPrefab;
	public GallerySlideshow GallerySlideshow;

	private GridLayoutGroup grid;
	private string directoryThumbs;
	private List<string> thumbFileNames;
	
	IEnumerator Start () {
		// Integer division, so a 1080-pixel-wide screen gives square cells of 270.
		var forthWidth = Screen.width / 4;
		grid = GetComponent<GridLayoutGroup>();
		grid.cellSize = new Vector2(forthWidth, forthWidth);

		directoryThumbs = Path.Combine(Application.persistentDataPath, "thumb");
		updateFilenames(directoryThumbs);

		foreach (var thumbFileName in thumbFileNames) {
			var newThumb = Instantiate<TestGalleryThumb>(ThumbPrefab);
			newThumb.BindToImage(thumbFileName);
			newThumb.Click += thumb_Click;
			var rectTransform = newThumb.transform as RectTransform;
			rectTransform.SetParent(transform);
			// Yielding after each thumb spreads the work over frames, one thumb per frame.
			yield return null;
		}
	}

	void OnDestroy ()
	{
	}

    void pageGallery_SlideoutMenuShown (object sender, EventArgs<bool> e)
    {
        if (GallerySlideshow.Visible)
        {
            DismissSlideshow();
        }
    }

	private void thumb_Click(object sender, EventArgs<string> e) 
	{
		// Thumbs report Path.GetFileName names, which match this list; an unknown name gives -1.
		int selectedIndex = thumbFileNames.FindIndex(str => str == e.Data);
		GallerySlideshow.SlideIndex = selectedIndex;
		GallerySlideshow.Visible = true;
	}

	void Update () {
	
	}

	private void DeletePicture() {
		updateFilenames(directoryThumbs);
	}

	private void updateFilenames(string directory)
	{
		// The slideshow and this class get the same list, so slide indexes and thumb indexes
		// agree.
		GallerySlideshow.SlideFilenames = thumbFileNames = Directory.GetFiles(directory, "*.jpg").Select(s => Path.GetFileName(s)).ToList();
	}

	public void DismissSlideshow() {
		GallerySlideshow.Visible = false;
	}

	public void ShareImage()
	{
		if (GallerySlideshow.SlideIndex == -1)
			return;

		var fileName =  Cache.StoragePath (Cache.StorageFolder.gal, thumbFileNames[GallerySlideshow.SlideIndex]);
		Android.ShareImage (fileName, "This is a test of your local sharing network. please stand by.");
	}

}
