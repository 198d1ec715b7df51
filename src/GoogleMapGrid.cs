/*
 * Builds a Row by Column grid of UI cells under this object, each showing a Google static map tile
 * centered on the middle of its cell within the EdgesMin–EdgesMax box. Start computes the
 * half-cell size and the column longitudes, then creates one horizontal row per grid row inside a
 * vertical layout, adding that row's latitude before its cells. Each cell first shows testImage,
 * then loads its tile from the Cache maps folder when a file exists; otherwise it downloads the
 * tile and saves the bytes for later runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GoogleMapGrid : MonoBehaviour
{
    /// <summary>
    /// Placeholders take latitude and longitude; zoom, size and scale are fixed.
    /// </summary>
    const string url = "http://maps.googleapis.com/maps/api/staticmap?center={0},{1}&zoom=16&size=1024x1024&scale=2&maptype=roadmap&sensor=false";
    public GridPosition GridSize;

    [Tooltip("The minimum latitude & longitude values taken from a zoom level 14 map")]
    public LatLong EdgesMin;
    [Tooltip("The maximum latitude & longitude values taken from a zoom level 14 map")]
    public LatLong EdgesMax;

    public Texture testImage;

    LatLong latLongHalfCell;

    List<double> lats = new List<double>(),
                longs = new List<double>();

	// Use this for initialization
	void Start () 
    {
        // Half of one cell in degrees, e.g. a latitude span of 0.1 over 5 rows gives 0.1 / 10 =
        // 0.01.
        latLongHalfCell = new LatLong((EdgesMax.Lat - EdgesMin.Lat) / (GridSize.Row * 2),
                                        (EdgesMax.Long - EdgesMin.Long) / (GridSize.Column * 2));

        gameObject.AddComponent<VerticalLayoutGroup>();

        for (int col = 0; col < GridSize.Column; col++)
            longs.Add(calculateLong(col));
        
        for (int row = 0; row < GridSize.Row; row++)
        {
            var rowObj = new GameObject("row" + row, new System.Type[]{ typeof(RectTransform), typeof(HorizontalLayoutGroup)});
            rowObj.transform.SetParent(transform);
            rowObj.transform.localScale = Vector3.one;

            // Because Unity draws layouts from top left reverse the calculated lat row
            int r = (GridSize.Row - row - 1);
            // This must precede addRowCells: each cell coroutine runs up to its first yield at
            // once, and webCall reads lats[row] immediately. Row 0, the top, gets the northernmost
            // latitude.
            lats.Add(calculateLat(r));
            addRowCells(rowObj, row);
        }
    }

    void Update()
    {
    }

    double calculateLat(int indexRow)
    {
        // Cell center is the minimum plus an odd number of half cells; with a half cell of 0.01,
        // index 2 gives min + 5 × 0.01 = min + 0.05.
        return EdgesMin.Lat + (1 + 2 * indexRow) * latLongHalfCell.Lat;
    }

    double calculateLong(int indexColumn)
    {
        return EdgesMin.Long + (1 + 2 * indexColumn) * latLongHalfCell.Long;
    }
    void addRowCells(GameObject rowObj, int indexRow)
    {
        for (int i = 0; i < GridSize.Column; i++)
        {
            var cellObj = new GameObject("cell" + i, new System.Type[] { typeof(RectTransform), typeof(RawImage), typeof(LayoutElement) });
            cellObj.transform.SetParent(rowObj.transform);
            cellObj.transform.localScale = Vector3.one;

            var img = cellObj.GetComponent<RawImage>();
            // Cells stay fully transparent until SetMapTexture sets alpha to 1.
            img.color = new Color(1, 1, 1, 0);
            var pos = new GridPosition(indexRow, i);
            StartCoroutine(textureCell(pos, img));
            var layoutElement = cellObj.GetComponent<LayoutElement>();
            layoutElement.minHeight = layoutElement.minWidth = 640;
        }
    }
    IEnumerator textureCell(GridPosition position, RawImage image)
    {
        image.texture = testImage;
        System.Action<Texture2D> setMapTexture = (Texture2D result) => SetMapTexture(result, image);

        var cacheName = fileName(position);

        // On a cache hit the load is started without waiting; on a miss this coroutine waits for
        // the download.
        if (Cache.HasInFileSystem(Cache.StorageFolder.Maps, cacheName))
            StartCoroutine(Cache.FromFileSystemTexture(Cache.StorageFolder.Maps, cacheName, setMapTexture));
        else
            yield return StartCoroutine(webCall(position, setMapTexture));
    }

    
    
    IEnumerator webCall(GridPosition position, System.Action<Texture2D> callback)
    {
        var lat = lats[position.Row];
        var longitude = longs[position.Column];
        var req = new WWW(string.Format(System.Globalization.CultureInfo.InvariantCulture, url, lat, longitude));
        yield return req;

        // Only an error-free response is shown and cached. The cache write waits one frame after
        // the callback. On error the cell keeps its transparent testImage.
        if (string.IsNullOrEmpty(req.error))
        {
            callback(req.texture);
            yield return null;
            Cache.ToFileSystem(req.bytes, Cache.StorageFolder.Maps, fileName(position));
        }
        yield return null; 
        
    }

    string fileName(GridPosition position)
    {
        // Column then row, with no separator: column 2, row 3 gives "map23.png".
        return "map" + position.Column + position.Row + ".png";
    }

    /// <summary>
    /// Alpha is raised before the width check, so a rejected texture reveals the placeholder
    /// instead of the tile.
    /// </summary>
    void SetMapTexture(Texture2D texture, RawImage image)
    {
        image.color = new Color(1, 1, 1, 1);
        if (texture == null || texture.width < 1024)
            return;

        image.texture = texture;
       
    }
}
