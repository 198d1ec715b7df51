/*
 * Describes labels drawn over a panorama split into numbered panels, each label placed by
 * fractions of its panel rather than by pixels. The static AllLabels list is built on first read
 * and then shared by every caller. Each label's text is read from SlideshowSlideModel.DisplayText,
 * so that dictionary must hold every slideshow key used here, or building the list throws
 * KeyNotFoundException. Only the constructor sets the label fields; the table supplies panel
 * indices from 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanoramaLabelModel
{
    private static List<PanoramaLabelModel> _allLabels;

    #region Constructors
    /// <summary>
    /// percentX and percentY are packed into PercentPositionOnPanel. The table passes values
    /// between 0 and 1 for them and for percentLine. When isBelow is omitted it defaults to false.
    /// </summary>
    public PanoramaLabelModel(string displayName, int panelIndex, float percentX, float percentY, float percentLine, bool isBelow = false)
    {
        DisplayName = displayName;
        PanelIndex = panelIndex;
        PercentPositionOnPanel = new Vector2(percentX, percentY);
        PercentLineLength = percentLine;
        IsLabelBelowPositionOnPanel = isBelow;
    }
    #endregion Constructors


    #region Properties
    public string DisplayName { get; set; }
    public int PanelIndex { get; set; }
    public Vector2 PercentPositionOnPanel { get; set; }
    public float PercentLineLength { get; set; }
    /// <summary>
    /// No constructor sets Slides, so it stays null until something assigns it.
    /// </summary>
    public List<SlideshowSlideModel> Slides { get; set; }
    public bool IsLabelBelowPositionOnPanel { get; set; }
    #endregion Properties


    public static List<PanoramaLabelModel> AllLabels
    {
        get
        {
            // Built once and cached in the static field. The list keeps table order and is not
            // sorted by panel, so entries for one panel need not be adjacent; the last entry, for
            // example, belongs to panel 0. Worked example: the first entry sits at 0.18 of panel
            // 0's width and 0.63 of its height, with a line fraction of 0.17.
            if (_allLabels == null)
            {
                List<PanoramaLabelModel> rtnList = new List<PanoramaLabelModel>()
                {
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.StMarksCathedral], 0, .18f, .63f, .17f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.CascadeMountains],0, .74f, .664f, .20f, false),

                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.MtRainer], 1, .22f, .68f, .20f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.StadiumDistrict], 1, .26f, .62f, .14f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.PikePlaceMarket], 1, .31f, .55f, .10f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.PioneerSquare], 1, .21f, .58f, .01f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.TheWaterfront], 1, .66f, .48f, .04f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.WestSeattle], 1, .81f, .63f, .20f, false),

                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.OlympicSculpturePark], 2, .09f, .40f, .10f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.ElliottBay], 2, .42f, .56f, .34f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.BainbridgeIsland], 2, .48f, .64f, .16f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.OlympicMountains], 2, .60f, .66f, .04f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.Magnolia], 2, .93f, .62f, .24f, false),

                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.BallardLocks], 3, .03f, .63f, .10f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.QueenAnne], 3, .469f, .59f, .21f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.Canada], 3, .66f, .66f, .24f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.MtBaker], 3, .71f, .66f, .14f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.TheGatesFoundation], 3, .85f, .33f, .10f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.UniversityOfWashington], 3, .9f, .65f, .25f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.GasWorksPark], 3, .774f, .6f, .10f, false),
                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.LakeUnion], 3, .94f, .56f, .10f, false),

                    new PanoramaLabelModel(SlideshowSlideModel.DisplayText[PageModel.SlideshowEnum.Mohai], 0, .1f, .52f, .16f, false),
                };
                _allLabels = rtnList;
            }
            return _allLabels;
        }
    }
}
