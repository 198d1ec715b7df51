/// <summary>
/// The page a page is entered from, read by the page's animator; 0 means no transition.
/// </summary>
public enum PageTransitionEnum {
	None,
	ParentPage
}
