/*
 * Adds an underline by cloning this Text into a sibling whose text is every character swapped for
 * "_". The clone is lowered by VerticalAdjustment and may get a bold style or another font, and
 * WidthCorrection trims leading underscores or adds more.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class Underline : MonoBehaviour
{
	[Tooltip("How many _'s to add or remove (use negative number) to make the underlines width match correctly")]
	public int WidthCorrection;
	[Tooltip("This can fix gaps in an underline. Changes the font style of the underline from whatever it was to Bold")]
	public bool ForceBold;
	[Tooltip("If you can't fix gaps with the source font, this font can be used just for the underline")]
	public Font ForceFont;
	[Tooltip("How far up and down the outline should be. Use negative numbers to do a strikethrough")]
	public int VerticalAdjustment;

	void Start ()
	{
	   var text = transform as RectTransform;
	   // The clone copies every component, including this one.
	   var underline = Instantiate<Transform>(text, text.position, text.rotation);
	   var components = underline.GetComponents<MonoBehaviour>();
	    // Removing every MonoBehaviour other than Text also removes the clone's own Underline, so
	    // the clone does not make one more underline when it starts.
	    foreach (var component in components) {
		    if (component is Text) continue;
		    DestroyImmediate(component);
	    }
	    underline.name = text.name + "Underline";
		underline.SetParent(text.parent);
		underline.localScale = text.localScale;

		var under = underline.GetComponent<Text>();
		under.rectTransform.sizeDelta = text.sizeDelta;
		// A positive VerticalAdjustment lowers the clone's top edge, moving the underscores down.
		under.rectTransform.offsetMax = new Vector2(text.offsetMax.x, text.offsetMax.y - VerticalAdjustment);
		if (ForceBold) {
			under.fontStyle = FontStyle.Bold;
		}
		if (ForceFont != null) {
			under.font = ForceFont;
		}
		// "." matches each character except a newline, so "Hello" becomes "_____". A correction of
		// -2 gives "___", and 3 gives "________".
		var replace = new Regex(".").Replace(under.text, "_");
		if (WidthCorrection < 0) {
			under.text = replace.Substring(-1 * WidthCorrection);
		}
		else if (WidthCorrection > 0) {
			under.text = new string('_', WidthCorrection) + replace;
		}
		else {
			under.text = replace;
		}
	}
}
