/*
 * Ties a page name to the Unity scene that shows it, and to the actions a page can take outside
 * the app. Setting PageName accepts a value from any of the nested enums and derives SceneFile
 * from that enum's type; until then SceneFile keeps its default, Error. Title reads display text
 * from the shared Globals page table. OutOfAppAction turns out-of-app page names into external
 * URLs opened on the device.
 */
using System;
using System.Linq;
using System.Timers;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class PageModel {
	public enum PageSceneEnum {Error,OutOfApp,MenuPhone,MenuTablet, SpaceSpotsViewer, Directions, Hours, NearTheNeedle, Panorama, Compass, Slideshow, TutorialViewer,Gallery}
	public enum    MenuEnum {NoneMenu, Home, TicketsInformation, AtTheNeedle}
	public enum    NearTheNeedleEnum {NoneNearTheNeedle, FindSpots, NearNeedle}
	public enum OutOfAppEnum {NoneOutOfApp, Tickets, ReservationsElvotia, DirectionsToRenteTo, DirectionsParkValet, DirectionsParkGarage, VirtualReality, DownloadSpots}
	public enum   SlideshowEnum {
		NoneSlideshow, 
		/// <summary>
		/// Members after this one count up from 100, so ChihulyGardenAndGlass is 101, while
		/// NoneSlideshow stays 0.
		/// </summary>
		RenteTo = 100,
		ChihulyGardenAndGlass,
		EmeraldCityTrolley,
		MtRainer,
		PioneerSquare,
		StadiumDistrict,
		PikePlaceMarket,
		TheWaterfront,
		WestSeattle,
		OlympicSculpturePark,
		ElliottBay,
		BainbridgeIsland,
		OlympicMountains,
		Magnolia,
		BallardLocks,
		QueenAnne,
		Canada,
		MtBaker,
		GasWorksPark,
		TheGatesFoundation,
		UniversityOfWashington,
		LakeUnion,
		Mohai,
		StMarksCathedral,
		CascadeMountains,
		EmpMuseum,
		FremontTroll,
		GumWall,
		PacificScienceCenter,
		SeattleCenterArmory,
		Siff,
		The5PointCafe,
		TheMonorail,
		Aquarium,
	}
	
	private Enum pageName;
	/// <summary>
	/// When the global page table has no entry for this name, it logs and throws with both the
	/// scene and the page named, so the missing entry can be located.
	/// </summary>
	public string Title { get { if(Globals.Instance.Page[PageName]==null){
		Debug.LogError("PageInfo missing for "+SceneFile+".unity's page "+pageName); throw new Exception("PageInfo missing for "+SceneFile+".unity's page "+pageName); }
		return Globals.Instance.Page[PageName].DisplayText;} }
	public PageSceneEnum SceneFile   {get;set;}
	/// <summary>
	/// A new name recomputes SceneFile first; if getSceneFromName throws on an unsupported type,
	/// pageName is never assigned and both values stay as they were. Example: SlideshowEnum.GumWall
	/// gives Slideshow, and MenuEnum.Home gives MenuPhone.
	/// </summary>
	public Enum PageName   {get{return pageName;} set{if(pageName == value)return; SceneFile = getSceneFromName(value); pageName = value;}}

	/// <summary>
	/// Chooses the scene by the name's enum type, not its value. A PageSceneEnum maps to itself,
	/// and any other enum type throws.
	/// </summary>
	private PageSceneEnum getSceneFromName(Enum name) {
		if(name is OutOfAppEnum)   return PageSceneEnum.OutOfApp;
		if(name is NearTheNeedleEnum) return PageSceneEnum.NearTheNeedle;
		if(name is MenuEnum) return sceneByScreenSize(PageSceneEnum.MenuPhone, PageSceneEnum.MenuTablet);
		if(name is SlideshowEnum) return PageSceneEnum.Slideshow;
		if(name is PageSceneEnum) return (PageSceneEnum)name;
		throw new Exception("GetTypeFromName() does not support type "+name.GetType());
	}
	private PageSceneEnum sceneByScreenSize(PageSceneEnum ifPhone, PageSceneEnum ifTablet){return ifPhone;
	}
	private bool HasTopBar(PageSceneEnum scene) {
		switch(scene){
			case PageSceneEnum.Error: case PageSceneEnum.OutOfApp: case PageSceneEnum.MenuPhone: case PageSceneEnum.MenuTablet:
			case PageSceneEnum.SpaceSpotsViewer:  case PageSceneEnum.Directions: case PageSceneEnum.Hours: case PageSceneEnum.NearTheNeedle: 
			case PageSceneEnum.Panorama: case PageSceneEnum.Compass: case PageSceneEnum.Slideshow: case PageSceneEnum.TutorialViewer: case PageSceneEnum.Gallery: return true;
		}
		return true;
	}
	

	public bool HasTopBar() { return HasTopBar(SceneFile);}



	/// <summary>
	/// Names outside OutOfAppEnum return false and open nothing. OutOfAppEnum values open their URL
	/// and return true, except NoneOutOfApp, which reaches the default and returns false.
	/// </summary>
	public bool OutOfAppAction(Enum pageName){ if(pageName is OutOfAppEnum) return OutOfAppAction((OutOfAppEnum)pageName); else return false; } private bool OutOfAppAction(OutOfAppEnum page){
		try{
			switch(page) {
				case OutOfAppEnum.Tickets:                 Application.OpenURL("http://www.observationtower.example/buytickets/");               return true;
				case OutOfAppEnum.ReservationsElvotia:     Application.OpenURL("http://www.opentable.com/tower-restaurant-reservations?restref=00000");  return true;
				case OutOfAppEnum.DirectionsToRenteTo:
					// First() throws if no location matches RenteTo; the catch below reports it
					// through the menu and rethrows.
					var RenteTo = LocationData.AllLocations.Where(l=>l.Location == LocationEnum.RenteTo).First();
					// InvariantCulture writes the coordinates with a period as the decimal
					// separator whatever the device locale, so the query keeps its
					// latitude+longitude form.
					var url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://maps.google.com/maps?z=12&t=m&q=loc:{0}+{1}",RenteTo.Latitude,RenteTo.Longitude);
					Application.OpenURL(url); return true;
				case OutOfAppEnum.DirectionsParkValet:     Application.OpenURL("http://www.observationtower.example/hours-directions/");         return true;
				case OutOfAppEnum.DirectionsParkGarage:    Application.OpenURL("http://www.seattlecenter.com/transportation/parking/"); return true;
				case OutOfAppEnum.VirtualReality:          Application.OpenURL("http://www.observationtower.example/vr");                        return true;
				case OutOfAppEnum.DownloadSpots:           Application.OpenURL("http://www.observationtower.example/spacespots/");              return true;
				default: return false;
			}
		}
		catch (System.Exception e) { Globals.Instance.Menu.ShowException( e ); throw; }
	}

}
