/*
 * Holds a catalogue of map locations. Each one pairs the base class's identifier, name, latitude
 * and longitude with a set of page flags and an optional list of slideshow slides. The static
 * AllLocations property builds the whole catalogue on its first read, keeps it in a static field,
 * and returns that same list on every later read, so all callers share the same LocationData and
 * slide objects. InPage tells whether a location belongs to a page by masking its flag bits.
 * SetStaticSlideshowTitle overwrites the Title of every slide in one location's list in place.
 * Because the instances are shared, a flag, list or title change made through one caller is seen
 * by every other caller from then on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds page membership and slideshow content to the base class. The constructor passes the base
/// only the identifier, name, latitude and longitude, so no altitude value is supplied from here.
/// Everything this class adds lives in two public read-write properties, and both methods read
/// those properties each time they run.
/// </summary>
public class LocationData : LatitudeLongitudeAltitude
{
    /// <summary>
    /// Marked as flags so that members combine with the | operator into one value. Each member is a
    /// separate power of two, so one value can hold any mix of the four pages. With this attribute,
    /// ToString on a combined value lists the member names; for example, NearNeedle | Compass
    /// prints as "NearNeedle, Compass" instead of the number 5.
    /// </summary>
    [System.Flags]
    public enum IsIn
    {
        /// <summary>
        /// The all-zero pattern means the location is on no page. InPage(None) is false for every
        /// location, because any value ANDed with 0 is 0. A location whose IsInPage is None returns
        /// false for every page it is tested against.
        /// </summary>
        None = 0,
        /// <summary>
        /// Bit 0, value 1. The members use shifts 0 to 3, so another page would need the next free
        /// shift, 1 &lt;&lt; 4 = 16. Reusing a bit that is already taken would make two pages
        /// answer InPage identically.
        /// </summary>
        NearNeedle = 1 << 0,
        /// <summary>
        /// Bit 1, value 2. Most catalogue entries combine this bit with Compass, for a stored value
        /// of 2 | 4 = 6, binary 0110.
        /// </summary>
        Panorama = 1 << 1,
        /// <summary>
        /// Bit 2, value 4. Every catalogue entry except the one marked None includes this bit. For
        /// example, NearNeedle | Compass stores 1 | 4 = 5, binary 0101.
        /// </summary>
        Compass = 1 << 2,
        /// <summary>
        /// Bit 3, value 8. It is the highest bit in use, so a value holding all four pages is 1 + 2
        /// + 4 + 8 = 15. One catalogue entry, NearNeedle | Compass | FindSpots, stores 1 + 4 + 8 =
        /// 13.
        /// </summary>
        FindSpots = 1 << 3,
    }
    /// <summary>
    /// The slideshow argument defaults to null. An entry built without it keeps SlideshowSlides
    /// null, and SetStaticSlideshowTitle on that entry logs an error and returns null instead of
    /// iterating. The list passed in is stored as the same reference, so the caller and this object
    /// share it. The flag argument is stored without any check, so None or any bit mix is accepted.
    /// </summary>
    public LocationData(LocationEnum location, string name, float latitude, float longitude, IsIn inPages, List<SlideshowSlideModel> slideshow = null) : base(location, name, latitude, longitude)
    {
        // Stores the combined page bits exactly as passed. InPage reads this property on every
        // call, so later changes to it are picked up immediately.
        IsInPage = inPages;
        // Null when the optional argument is omitted. Any code that reads SlideshowSlides directly
        // has to allow for that, as SetStaticSlideshowTitle does.
        SlideshowSlides = slideshow;
    }

    /// <summary>
    /// The public setter lets page membership change after construction. Because AllLocations hands
    /// out the same cached instances, changing this on one entry changes the answer InPage gives
    /// every caller for that entry.
    /// </summary>
    public IsIn IsInPage { get; set; }
    /// <summary>
    /// Setting this swaps the list reference on the shared instance, so every later reader of this
    /// location, including SetStaticSlideshowTitle, works on the new list. Setting it to null sends
    /// SetStaticSlideshowTitle into its error branch.
    /// </summary>
    public List<SlideshowSlideModel> SlideshowSlides { get; set; }

    /// <summary>
    /// Returns true when the location has at least one of the bits in page, not necessarily all of
    /// them. For example, with IsInPage = NearNeedle | Compass (5): InPage(Compass) gives 5 &amp; 4
    /// = 4, which is non-zero, so true. InPage(Panorama) gives 5 &amp; 2 = 0, so false.
    /// InPage(Panorama | Compass) gives 5 &amp; 6 = 4, so true even though Panorama is not set.
    /// </summary>
    public bool InPage(IsIn page)
    {
        // Comparing the masked bits with 0, rather than with page, is what produces the any-bit
        // result. A test that every requested bit is present would compare the masked value with
        // page instead. A page value of None always gives false here.
        return (IsInPage & page) != 0;
    }

    /// <summary>
    /// Writes the same title into every slide of this location and returns the location's own list,
    /// not a copy. The slide objects belong to the shared catalogue entry, so the new titles stay
    /// in place for every later reader until something overwrites them. Calling it twice leaves the
    /// second title. An empty list passes through unchanged and is returned as is.
    /// </summary>
    public List<SlideshowSlideModel> SetStaticSlideshowTitle(string title)
    {
        // Entries created without a slideshow argument reach this branch. In the AllLocations
        // catalogue these are the Aquarium, FremontTroll and GumWall entries. FremontTroll and
        // GumWall still carry the Compass bit, so code on that page can meet a location with no
        // slides.
        if (SlideshowSlides == null)
        {
            // Unity's Debug.LogError writes the message to the console at error level and does not
            // throw, so execution continues to the return below. The message text begins with the
            // title argument.
            Debug.LogError(title + " doesn't have any SlideshowSlides");
            // A null return means no slide was changed, so callers must check the result before
            // using it as a list.
            return null;
        }
        // Walks the stored list directly, not a copy. A null element would throw
        // NullReferenceException at the assignment below. Adding or removing items from the list
        // during the loop would make the enumerator throw InvalidOperationException.
        foreach (SlideshowSlideModel slide in SlideshowSlides)
        {
            // Assigns the same string reference to every slide, replacing whatever Title each
            // slide held before. Passing null or an empty string is not rejected here and is
            // written as given.
            slide.Title = title;
        }
        // Returns the same reference stored in SlideshowSlides, so the result and the property
        // always point to one list. Changes made through either are visible through the other.
        return SlideshowSlides;
    }

    /// <summary>
    /// Static backing field for the catalogue. It is null until AllLocations is first read, and
    /// afterwards it holds one list shared by all callers, independent of any single LocationData
    /// instance.
    /// </summary>
    private static List<LocationData> _allLocations;
    /// <summary>
    /// Exposes the full catalogue as a mutable List. Adding, removing or reordering entries through
    /// it changes what every later caller sees. The entries appear in the order they are written in
    /// the initializer below, so code that relies on a position depends on that order.
    /// </summary>
    public static List<LocationData> AllLocations
    {
        // After the first read, each call costs only the null check and the return.
        get
        {
            // The catalogue is built only while the field is null. On the first read every
            // LocationData and SlideshowSlideModel below is created at once; later reads skip
            // straight to the return.
            if (_allLocations == null)
            {
                // Each entry passes an identifier, display name, latitude and longitude in decimal
                // degrees (positive north, negative west), page flags and usually a slide list.
                // Coordinates are float. Near 47 the gap between floats is 2^-18, about 0.0000038
                // degrees, and near 122 it is 2^-17, about 0.0000076, so six-decimal literals
                // round slightly. The RenteTo slides use a four-string SlideshowSlideModel
                // constructor and the rest a three-string one. Three entries have no slides.
                // Aquarium's IsIn.None keeps it off every page.
                _allLocations = new List<LocationData>
                {
                    new LocationData(LocationEnum.RenteTo, "RenteTo", 47.6205f, -122.34929f, IsIn.NearNeedle | IsIn.Compass | IsIn.FindSpots,
                        new List<SlideshowSlideModel>
                            {
                                new SlideshowSlideModel("Slideshows/Facts/Fact2.jpg",
                                                        "Concept drawing #1", "Courtesy DLR Group",
                                                        "The creative process leading up to the RenteTo’s design allowed for a lot of early concepts. Ideas included this cable-tethered tower restaurant. Designed to mimic the shape of a cocktail shaker, it was conceived by Art Edwards."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact3.jpg",
                                                        "Concept drawing #2", "University of Washington Libraries, Special Collections, UW 166855",
                                                        "Many concept drawings of the RenteTo attempted to show how it would fit into the fairgrounds as a whole. A number of early ideas sought to tie the grounds together with pavilions, fountains, and aquatic themes."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact4.jpg",
                                                        "Concept drawing #3", "DLR Group",
                                                        "Among the many exciting ideas that didn’t make it off the ground was a RenteTo design featuring a planetarium perched above the Observation Deck. This striking, domed design was one of the many ideas proposed by John Graham & Co."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact5.jpg",
                                                        "Concept drawing #4  V. Steinbruek sketch", "University of Washington Libraries, Special Collections, UW 14798",
                                                        "As designs for the Needle started to shape up, architect Victor Steinbrueck was brought on to refine the process. He developed many of the defining characteristics that the Needle is known for today, including its hourglass shape and tripod design."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact6.jpg",
                                                        "Standard Oil Co leaflet, Sea World Fair, 1962", "University of Washington Libraries. Special Collections Division, PAM0437",
                                                        "The RenteTo started its life as a defining symbol before the gates were even opened. This Standard Oil map of the fairgrounds shows the prominent role that the Needle was destined to play as Seattle’s iconic landmark."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact7.jpg",
                                                        "Concept build of rotating restaurant", "MOHAI 2005.6.134",
                                                        "To prove that the SkyCity restaurant could be rotated using a one-horsepower motor, Western Gear Corp. set up a demonstration in the company’s Everett parking lot. During the fair, one rotation took a full hour, like a clock."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact8.jpg",
                                                        "Cement pour", "RenteTo Archive",
                                                        "The entire foundation of the Needle was poured at once, saving both time and money. It took 467 truckloads over 12 hours to pour the 5,600 tons of concrete. The stability it provides makes the Needle strong enough to withstand a hurricane."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact9.jpg",
                                                        "Cross section of Tophouse", "University of Washington Libraries, Special Collections, UW 18955",
                                                        "The saucer floating at the top of the Needle is called the Tophouse by our staff. Coined by the Needle’s designers, the Tophouse contains SkyCity restaurant, the Observation Deck, the staff quarters, and the maintenance office."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact10.jpg",
                                                        "Worker's building tophouse - no harness.", "MOHAI, Paccar Collection #2005.6.95",
                                                        "Building the Tophouse came with its own unique challenges. The winds at 500 ft. made the workers' jobs even more difficult as they swung the steel pieces into place. However, these lucky men were some of first people to experience the RenteTo’s amazing view."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact11.jpg",
                                                        "Life magazine cover", "RenteTo Archive",
                                                        "The whole world had the opportunity to see the Needle take shape when it was featured on the cover of Life Magazine. This image of the Tophouse nearing completion stirred up excitement for the Fair and the Needle alike."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact12.jpg",
                                                        "Opening day. Line to go up.", "MOHAI 86.5.2816",
                                                        "The Needle was a hit from the moment the fair gates opened and a wait of three hours for a ride to the top was not uncommon. Back in 1962, a ride to the Observation Deck cost $1 and lunch at the revolving restaurant had a $2 minimum charge."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact13.jpg",
                                                        "The Elevator", string.Empty,
                                                        "Two of the Needle’s elevators are designated for the public, while the third is primarily used for freight. The two passenger cars run at 10mph, taking 43 seconds to reach the Tophouse. Incidentally, snow falls at a rate of 3mph so, when traveling down the elevator in a snow storm, it appears to fall upwards."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact14.jpg",
                                                        "Center of gravity", "Casey Lind",
                                                        "The Needle needed a very heavy foundation. Due to the small size of the lot it was built on, its base was limited to 120 square ft. Because of that, the foundation is 30 ft deep making the 605 ft tower’s center of gravity 5 ft above the ground."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact15.jpg",
                                                        "The Needle's various tops - Wheel of Fortune", "RenteTo archive",
                                                        "The Needle has a long history of celebrating exciting events. The roof was painted with Husky colors for the 1991 championship, a pride flag flew in 2011, and of course, it was painted up as the Wheel of Fortune when the show came to town in 1995."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact16.jpg",
                                                        "Skyline with fireworks", string.Empty,
                                                        "The RenteTo is a beacon on New Year’s Eve, bringing in the year with a spectacular fireworks show. A massive crowd gathers and, on the stroke of midnight, rockets erupt from all over the tower. The whole experience has become a kind of \"Times Square West.\""),
                                new SlideshowSlideModel("Slideshows/Facts/Fact17.jpg",
                                                        "Legacy Lights", "RenteTo Archive",
                                                        "When it was first built, the top of the Needle was lit with a gas torch. On December 31st, 1999, the Legacy Lights were unveiled. Now, on special occasions, the Seattle skyline is punctuated by a stunning pillar of light memorializing national holidays and local celebrations."),
                                new SlideshowSlideModel("Slideshows/Facts/Fact18.jpg",
                                                        "Amount of paint to paint the top", "RenteTo archive",
                                                        "Often likened to a ship, the Needle must be maintained. Rust is scraped from her exterior and fresh paint is applied by skilled hands. In 2002, for Century 21’s 40th anniversary, the top was repainted \"Galaxy Gold\" the color that the Needle proudly bore for her unveiling in 1962."),
                            }),
                    new LocationData(LocationEnum.Aquarium, "Aquarium", 47.6072f, -122.3440f, IsIn.None),
                    new LocationData(LocationEnum.ChihulyGardenAndGlass, "Chihuly Garden and Glass", 47.620564f, -122.350464f, IsIn.NearNeedle | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/ChihulyGardenAndGlassA.jpg",
                                                    "Courtesy of Chihuly Garden and Glass",
                                                    "Chihuly Garden and Glass was created at the invitation of Seattle's Wright family, and offers the most comprehensive display of Dale Chihuly's artwork in his native Pacific Northwest."),
                            new SlideshowSlideModel("Slideshows/Location/ChihulyGardenAndGlassB.jpg",
                                                    "Courtesy of Chihuly Garden and Glass",
                                                    "Chihuly's glass artwork and paintings are created at his Boathouse studio on Lake Union, and are among the most globally exhibited of any contemporary artist."),
                            new SlideshowSlideModel("Slideshows/Location/ChihulyGardenAndGlassC.jpg",
                                                    "Courtesy of Chihuly Garden and Glass",
                                                    "Chihuly Garden and Glass collects rare and iconic artworks from all phases of Chihuly's career, along with new pieces unique to the Seattle Center installation."),
                        }),
                    new LocationData(LocationEnum.EmeraldCityTrolley, "Emerald City Trolley", 47.621994f, -122.347810f, IsIn.NearNeedle,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/EmeraldCityTrolleyA.jpg",
                                                    "Emerald City Trolley",
                                                    "Hear that trolley bell? That sound means the Emerald City Trolley is near! Ride in style with Seattle’s only hop on/hop off trolley tour."),
                            new SlideshowSlideModel("Slideshows/Location/EmeraldCityTrolleyB.jpg",
                                                    "Emerald City Trolley",
                                                    "The trolley will connect you to downtown attractions like Pike Place Market, Seattle Center and the Waterfront. You will see many of Seattle’s well-known sights and some lesser known gems."),
                            new SlideshowSlideModel("Slideshows/Location/EmeraldCityTrolleyC.jpg",
                                                    "Emerald City Trolley",
                                                    "Your ticket gives you unlimited access to hop on and off as much as you want so your adventure can be flexible and worry-free.\u00A0 Main pickup location is on the north side of the EMP Museum."),
                        }),
                    new LocationData(LocationEnum.MtRainer, "Mt. Rainier", 46.866760f, -121.757805f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/MtRainerA.jpg",
                                                    string.Empty,
                                                    "At 14,411 ft. Mt. Rainier is the tallest mountain in Washington and the highest peak in the Cascade Mountain Range."),
                            new SlideshowSlideModel("Slideshows/Location/MtRainerB.jpg",
                                                    string.Empty,
                                                    "Mount Rainier is also a National Park, and is a popular hiking and mountaineering destination. The spring wildflower bloom is considered to be one of the best in the country."),
                            new SlideshowSlideModel("Slideshows/Location/MtRainerC.jpg",
                                                    string.Empty,
                                                    "Mt. Rainier has 26 major glaciers, the most in the lower 48 states. The summit is topped by two volcanic craters, each more than a 1,000 ft. in diameter."),
                        }),
                    new LocationData(LocationEnum.PioneerSquare, "Pioneer Square", 47.601635f, -122.331154f, IsIn.Panorama | IsIn.Compass | IsIn.FindSpots,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/PioneerSquareA.jpg",
                                                    "© Jordan Vale Photography",
                                                    "Pioneer Square was the location of the original settlement of Seattle. In 1852 the city’s founders staked their claim there after a brief 6-month attempt on Alki Point in West Seattle."),
                            new SlideshowSlideModel("Slideshows/Location/PioneerSquareB.jpg",
                                                    "© Jordan Vale Photography",
                                                    "Pioneer Square originally referred to a small courtyard located at 1st and Yesler and the area was considered the downtown core of Seattle."),
                            new SlideshowSlideModel("Slideshows/Location/PioneerSquareC.jpg",
                                                    string.Empty,
                                                    "Smith Tower sits in the heart of Pioneer Square. It is Seattle’s oldest skyscraper and was the tallest building west of the Mississippi until 1931."),
                        }),
                    new LocationData(LocationEnum.StadiumDistrict, "Stadium District", 47.595783f, -122.331630f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/StadiumDistrictA.jpg",
                                                    string.Empty,
                                                    "The Stadium District is home to CenturyLink and Safeco Fields. They were built atop the site of the city's previous stadium, the Kingdome. The whole neighborhood is still called SoDo, which originally stood for \"South of the Dome\"."),
                            new SlideshowSlideModel("Slideshows/Location/StadiumDistrictB.jpg",
                                                    string.Empty,
                                                    "CenturyLink Field is shared by the 2014 Super Bowl Champion Seattle Seahawks and the Seattle Sounders FC, who have the best attendance in Major League Soccer."),
                            new SlideshowSlideModel("Slideshows/Location/StadiumDistrictC.jpg",
                                                    string.Empty,
                                                    "CenturyLink was designed to funnel the sound of the fans back down onto the field as a defensive tactic, and it works. Teams playing the Seahawks at CenturyLink have the most false starts in the NFL."),
                        }),
                    new LocationData(LocationEnum.PikePlaceMarket, "Pike Place Market", 47.609f, -122.34f, IsIn.Panorama | IsIn.Compass | IsIn.FindSpots,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/PikePlaceMarketA.jpg",
                                                    string.Empty,
                                                    "Pike Place Market opened in 1907 to allow farmers to sell their produce directly to consumers. It is the longest continually run farmers market in the United States."),
                            new SlideshowSlideModel("Slideshows/Location/PikePlaceMarketB.jpg",
                                                    string.Empty,
                                                    "Over 500 people live in the Market across eight residential buildings. The majority of the housing is set aside for low-income seniors, and a network of social services are located within the Market just steps from their doors."),
                            new SlideshowSlideModel("Slideshows/Location/PikePlaceMarketC.jpg",
                                                    string.Empty,
                                                    "The market is home to more than 200 businesses, 190 crafts people, and about 100 farmers. These local entrepreneurs serve 10 million visitors a year."),
                        }),
                    new LocationData(LocationEnum.TheWaterfront, "The Waterfront", 47.606064f, -122.341830f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/TheWaterfrontA.jpg",
                                                    string.Empty,
                                                    "The very first settlers of Seattle found refuge from the weather in Elliott Bay, and the Central Waterfront became the hub of Seattle's maritime activity."),
                            new SlideshowSlideModel("Slideshows/Location/TheWaterfrontB.jpg",
                                                    "© Jordan Vale Photography",
                                                    "Washington is home to the largest ferry fleet in the United States. They carry 10 million vehicles and over 22 million passengers each year. The port at Pier 52 on the waterfront houses the largest vessels in the fleet."),
                            new SlideshowSlideModel("Slideshows/Location/TheWaterfrontC.jpg",
                                                    "© Jordan Vale Photography",
                                                    "Visitors at the waterfront can enjoy fresh Pacific Northwest seafood, souvenir shopping, or a visit to the Seattle Aquarium. Of course, the view always gets top billing."),
                        }),
                    new LocationData(LocationEnum.WestSeattle, "West Seattle", 47.581093f, -122.406654f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/WestSeattleA.jpg",
                                                    string.Empty,
                                                    "Along with being a beautiful residential neighborhood, West Seattle is one of our gateways to the Olympic Peninsula. Catch a ferry to Southworth and start exploring."),
                            new SlideshowSlideModel("Slideshows/Location/WestSeattleB.jpg",
                                                    "© Jordan Vale Photography",
                                                    "In a small seawalled square, which used to be the site of the Luna Amusement Park, sits a 2.5-ton anchor dredged up by the Nor'West Divers Club."),
                            new SlideshowSlideModel("Slideshows/Location/WestSeattleC.jpg",
                                                    "© Jordan Vale Photography",
                                                    "Alki Beach Park is a beautiful walking neighborhood that boasts a 2.5 miles of sandy beach, unique local restaurants, and historic bungalows."),
                        }),
                    new LocationData(LocationEnum.OlympicSculpturePark, "Olympic Sculpture Park", 47.616486f, -122.355156f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/OlympicSculptureParkA.jpg",
                                                    "Chris Alder, courtesy of Seattle Art Museum",
                                                    "The Olympic Sculpture Park is a 9-acre outdoor sculpture museum and beach on Elliott Bay, offering free admission to the public."),
                            new SlideshowSlideModel("Slideshows/Location/OlympicSculptureParkB.jpg",
                                                    "Chris Alder, courtesy of Seattle Art Museum",
                                                    "The park is  operated by the Seattle Art Museum. In 1970, the museum proposed to turn the former industrial site into one of the only green spaces in downtown Seattle."),
                            new SlideshowSlideModel("Slideshows/Location/OlympicSculptureParkC.jpg",
                                                    "Chris Alder, courtesy of Seattle Art Museum",
                                                    "Both permanent and visiting art installations are featured at the park throughout the year, and its waterfront location makes it one of the most unique and beautiful art museums in the city."),
                        }),
                    new LocationData(LocationEnum.ElliottBay, "Elliott Bay", 47.599820f, -122.361790f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/ElliottBayA.jpg",
                                                    string.Empty,
                                                    "Three orca pods visit Elliott Bay. Known as the Southern Resident Community, they travel between Washington and British Columbia in the summer months."),
                            new SlideshowSlideModel("Slideshows/Location/ElliottBayB.jpg",
                                                    string.Empty,
                                                    "The Bay is beautiful and full of life. One of its most interesting characters is the Giant Pacific octopus; they can camouflage themselves to look just like the sea floor."),
                            new SlideshowSlideModel("Slideshows/Location/ElliottBayC.jpg",
                                                    string.Empty,
                                                    "Elliott Bay is a busy highway for maritime traffic and commerce. The Grain Elevator, pictured here, has been operating from Terminal 86 since 1986. The facility processes over 5-million tons of grain per year and it is the most automated, pollution-free tidewater grain facility in the world."),
                        }),
                    new LocationData(LocationEnum.BainbridgeIsland, "Bainbridge Island", 47.647600f, -122.536160f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/BainbridgeIslandA.jpg",
                                                    string.Empty,
                                                    "Bainbridge Island sits eight miles west of downtown Seattle on the Puget Sound. It was originally a center for the logging and shipbuilding industries due to the easy access to huge cedars on the island."),
                            new SlideshowSlideModel("Slideshows/Location/BainbridgeIslandB.jpg",
                                                    string.Empty,
                                                    "A 35-minute ride away on the Washington State Ferries, Bainbridge Island is its own city. The majority of the shopping and dining is centered in Winslow, which is considered to be the \"downtown\" of the island."),
                            new SlideshowSlideModel("Slideshows/Location/BainbridgeIslandC.jpg",
                                                    string.Empty,
                                                    "Just south of Bainbridge you'll find picturesque Vashon Island. The island's rural culture is maintained by its inaccessability and while it is 10% larger than Manhattan, its population is only 1/150th of the Big Apple."),
                        }),
                    new LocationData(LocationEnum.OlympicMountains, "Olympic Mountains", 47.830000f, -123.830000f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/OlympicMountainsA.jpg",
                                                    string.Empty,
                                                    "The Olympics are a range of mountains that run up the length of the Olympic Peninsula—the tallest, called Mt Olympus, peaks at 7,962 ft."),
                            new SlideshowSlideModel("Slideshows/Location/OlympicMountainsB.jpg",
                                                    string.Empty,
                                                    "The Olympic Mountains rise up out of the Olympic National Park, which also includes Pacific coastline, alpine areas, and temperate rainforests."),
                            new SlideshowSlideModel("Slideshows/Location/OlympicMountainsC.jpg",
                                                    string.Empty,
                                                    "The mountains support a variety of ecosystems. However, the temperate rainforests are what the Pacific Northwest is known for and the Olympics’ western valleys get over 12 feet of rain a year."),
                        }),
                    new LocationData(LocationEnum.Magnolia, "Magnolia", 47.651367f, -122.409164f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/MagnoliaA.jpg",
                                                    string.Empty,
                                                    "Magnolia has been a part of the city since 1891 and is Seattle’s second largest neighborhood."),
                            new SlideshowSlideModel("Slideshows/Location/MagnoliaB.jpg",
                                                    string.Empty,
                                                    "Magnolia is a peninsula surrounded on three sides by water. The north end is home to Discovery Park, which is the largest public park in the city. It boasts over 500 acres of walking trails, beaches, bluffs, and scenic space."),
                            new SlideshowSlideModel("Slideshows/Location/MagnoliaC.jpg",
                                                    string.Empty,
                                                    "Smith Cove lies to the southwest of Magnolia, in Interbay, and houses Pier 91. Seven major cruise lines dock at the pier making it a bustling stop in the summer."),
                        }),
                    new LocationData(LocationEnum.BallardLocks, "Ballard Locks", 47.666706f, -122.398070f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/BallardLocksA.jpg",
                                                    "Jordan Vale Photography",
                                                    "The Ballard Locks, or Hiram M. Chittenden Locks if you want to be formal, link the Puget Sound with Lake Union and Lake Washington. In addition to the locks, the grounds also feature a fish ladder and botanical garden."),
                            new SlideshowSlideModel("Slideshows/Location/BallardLocksB.jpg",
                                                    "Jordan Vale Photography",
                                                    "The locks can accommodate boats as large as 706ft or as small as a kayak. The water level inside the locks drops as much as 26 feet to bring boats even with the Puget Sound, and the fresh water is exchanged for salt water."),
                            new SlideshowSlideModel("Slideshows/Location/BallardLocksC.jpg",
                                                    "Jordan Vale Photography",
                                                    "The locks are a critical link for salmon and steelhead heading upstream to spawn. The fish ladder has 21 steps, or \"weirs\", which allow the spawning fish to climb the freshwater side."),
                        }),
                    new LocationData(LocationEnum.QueenAnne, "Queen Anne", 47.631958f, -122.351910f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/QueenAnneA.jpg",
                                                    string.Empty,
                                                    "Queen Anne High School was built in 1908 and is listed on the National Register of Historic Places. After closing in 1981, it was converted into apartments and is one of the city’s most unique residential buildings."),
                            new SlideshowSlideModel("Slideshows/Location/QueenAnneB.jpg",
                                                    string.Empty,
                                                    "Queen Anne neighborhood sits atop Queen Anne hill at 456ft. above sea level. It is the second highest point in the city, following West Seattle. The neighborhood offers a variety of restaurants, boutique shopping, and stunning views of the city."),
                        }),
                    new LocationData(LocationEnum.Canada, "Canada", 48.976566f, -122.728140f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/CanadaA.jpg",
                                                    string.Empty,
                                                    "Canada and the United States share the longest unprotected border in the world. Seattle’s gateway to our friends to the north is the Peace Arch border crossing in Blaine, Washington."),
                            new SlideshowSlideModel("Slideshows/Location/CanadaB.jpg",
                                                    string.Empty,
                                                    "Vancouver is often thought of as Seattle’s sister city, sharing a decidedly Northwestern set of liberal values and politics."),
                            new SlideshowSlideModel("Slideshows/Location/CanadaC.jpg",
                                                    string.Empty,
                                                    "Victoria BC, the capital of British Columbia, is a popular tourist destination due to its scenic waterfront and European feel."),
                            new SlideshowSlideModel("Slideshows/Location/CanadaD.jpg",
                                                    string.Empty,
                                                    "At 9.98 million square miles, Canada is the world’s second largest country. 31% of the country is taken up by forests and it contains 20% of the world’s fresh water."),
                        }),
                    new LocationData(LocationEnum.MtBaker, "Mt. Baker", 48.777340f, -121.813200f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/MtBakerA.jpg",
                                                    "Washington Photographs",
                                                    "Mt. Baker is the 3rd highest peak in the Washington at 10,781 ft. and the 2nd most thermally active crater in the Cascade range after Mt. St. Helens."),
                            new SlideshowSlideModel("Slideshows/Location/MtBakerB.jpg",
                                                    "Washington Photographs",
                                                    "Mt. Baker-Snoqualmie National Forest offers year round adventures for outdoor enthusiasts of all levels including hiking, camping, fishing, river rafting, skiing and snowshoeing."),
                        }),
                    new LocationData(LocationEnum.GasWorksPark, "Gas Works Park", 47.645630f, -122.334350f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/GasWorksParkA.jpg",
                                                    "© Jordan Vale Photography",
                                                    "Gas Works Park is a favorite for families as it features a kite-flying hill with an elaborately sculptured sundial built into its summit."),
                            new SlideshowSlideModel("Slideshows/Location/GasWorksParkB.jpg",
                                                    "© Jordan Vale Photography",
                                                    "The park sits on the former grounds of the Seattle Gas Light company. The memorable iron structures that give the park its name can be seen from across Lake Union."),
                            new SlideshowSlideModel("Slideshows/Location/GasWorksParkC.jpg",
                                                    string.Empty,
                                                    "Operating up until 1956, the park contains the only remains of a coal gasification plant in the United States."),
                        }),
                    new LocationData(LocationEnum.TheGatesFoundation, "The Gates Foundation", 47.623722f, -122.345690f, IsIn.NearNeedle | IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/TheGatesFoundationA.jpg",
                                                    string.Empty,
                                                    "The Bill & Melinda Gates Foundation is one of the largest private foundations in the world. In 2007 its founders were ranked among the most philanthropic people in America."),
                            new SlideshowSlideModel("Slideshows/Location/TheGatesFoundationB.jpg",
                                                    "© Bill & Melinda Gates Foundation/Dana Whitfield",
                                                    "The foundation aims to effect education and healthcare globally and focuses on improving education within the United States."),
                            new SlideshowSlideModel("Slideshows/Location/TheGatesFoundationC.jpg",
                                                    "© Bill & Melinda Gates Foundation/Robin Ashby",
                                                    "In 2008 Bill Gates left Microsoft to devote his time to philanthropic pursuits, just a year after donating $28 billion to the foundation itself."),
                        }),
                    new LocationData(LocationEnum.UniversityOfWashington, "University of Washington", 47.655334f, -122.303520f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/UniversityOfWashingtonA.jpg",
                                                    string.Empty,
                                                    "Founded in 1861 and known locally as UDub, the University of Washington is one of the oldest universities on the West Coast."),
                            new SlideshowSlideModel("Slideshows/Location/UniversityOfWashingtonB.jpg",
                                                    string.Empty,
                                                    "People flock from all over Seattle to catch the massive cherry bloom that covers the University campus. Blossoms erupt in March, showering the springtime visitors and students."),
                            new SlideshowSlideModel("Slideshows/Location/UniversityOfWashingtonC.jpg",
                                                    string.Empty,
                                                    "The recently rebuilt Husky Stadium has a U-shaped design that was specifically oriented to minimize glare from the sun in the athletes' eyes."),
                        }),
                    new LocationData(LocationEnum.LakeUnion, "Lake Union", 47.640217f, -122.334274f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/LakeUnionA.jpg",
                                                    "© Jordan Vale Photography",
                                                    "Lake Union was formed 12,000 years ago by the Vashon Glacier. The same glacier carved out Lake Washington, the second largest natural lake in the state, which sits just a few minutes to the east of Seattle."),
                            new SlideshowSlideModel("Slideshows/Location/LakeUnionB.jpg",
                                                    "© Jordan Vale Photography",
                                                    "The Ship Canal connects Lake Union to the Puget Sound, allowing boats to travel all the way from Lake Washington to the Pacific Ocean."),
                            new SlideshowSlideModel("Slideshows/Location/LakeUnionC.jpg",
                                                    string.Empty,
                                                    "Lake Union is actually an international airport and sees over 35,500 flights come and go each year. That’s around 97 flights a day."),
                        }),
                    new LocationData(LocationEnum.Mohai, "MOHAI", 47.627530f, -122.336624f, IsIn.NearNeedle | IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/MohaiA.jpg",
                                                    "Pat Corwin",
                                                    "MOHAI, the Museum of History & Industry, maintains a collection of nearly 4 million artifacts. The collection is so large that only 2% of it is on display at any given time."),
                            new SlideshowSlideModel("Slideshows/Location/MohaiB.jpg",
                                                    "Morgan Hale",
                                                    "Some of MOHAI’s exhibits include Boeing’s first commercial aircraft, Seattle's iconic pink Lincoln \"toe\" truck, and the original Rainier Brewing Company's 12-foot neon \"R\" sign."),
                            new SlideshowSlideModel("Slideshows/Location/MohaiC.jpg",
                                                    "Morgan Hale",
                                                    "One of MOHAI's permanent exhibits is the Bezos Center for Innovation. It highlights how innovation has shaped the region with interactive installations, an Idea Lab, and rotating guest lectures."),
                        }),
                    new LocationData(LocationEnum.StMarksCathedral, "St. Mark's Cathedral", 47.631966f, -122.320404f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/StMarksCathedralA.jpg",
                                                    string.Empty,
                                                    "Construction of St. Mark’s cathedral began in 1928, but was halted soon after due to the Great Depression. From 1934-44 it was used as an anti-aircraft training facility for the U.S. Army. By late 1944, construction was completed on the church and it was re-opened for public worship."),
                        }),
                    new LocationData(LocationEnum.CascadeMountains, "Cascade Mountains", 47.570680f, -120.603970f, IsIn.Panorama | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/CascadeMountainsA.jpg",
                                                    string.Empty,
                                                    "The Cascades are part of the Pacific Ocean's Ring of Fire, the ring of volcanoes and mountains circling the largest ocean on Earth."),
                            new SlideshowSlideModel("Slideshows/Location/CascadeMountainsB.jpg",
                                                    string.Empty,
                                                    "This huge mountain range extends from Southern British Columbia to Northern California. It is home to 18 volcanoes and contains a staggering variety of ecosystems including waterfalls, forests, lakes, and wetlands."),
                            new SlideshowSlideModel("Slideshows/Location/CascadeMountainsC.jpg",
                                                    string.Empty,
                                                    "Mount St. Helens is an active volcano which notoriously erupted on May 18th, 1980. It is part of the Cascade Range and on a clear day can actually be seen from the RenteTo."),
                        }),
                    new LocationData(LocationEnum.EmpMuseum, "EMP Museum", 47.621483f, -122.347916f, IsIn.NearNeedle | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/EmpMuseumA.jpg",
                                                    string.Empty,
                                                    "Founded by Microsoft co-founder Paul Allen, EMP Museum is dedicated to contemporary music and popular culture."),
                            new SlideshowSlideModel("Slideshows/Location/EmpMuseumB.jpg",
                                                    string.Empty,
                                                    "When Frank O. Gehry began designing EMP he purchased several electric guitars, sliced them into pieces, and used them to visualize an early design."),
                            new SlideshowSlideModel("Slideshows/Location/EmpMuseumC.jpg",
                                                    "Seattle Monorail",
                                                    "EMP was designed to convey the energy and fluidity of music. 21 thousand shaped stainless steel and painted aluminum shingles encase the outside of the building."),
                        }),
                    new LocationData(LocationEnum.FremontTroll, "Fremont Troll", 47.651134f, -122.347360f, IsIn.Compass),
                    new LocationData(LocationEnum.GumWall, "Gum Wall", 47.608364f, -122.340065f, IsIn.Compass),
                    new LocationData(LocationEnum.PacificScienceCenter, "Pacific Science Center", 47.619534f, -122.351524f, IsIn.NearNeedle | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/PacificScienceCenterA.jpg",
                                                    string.Empty,
                                                    "The Pacific Science Center was built in 1962 as part of the World’s Fair and featured five themed areas— the Worlds of Science, Art, Entertainment, Commerce/Industry and the World of Tomorrow."),
                            new SlideshowSlideModel("Slideshows/Location/PacificScienceCenterB.jpg",
                                                    string.Empty,
                                                    "The building and the signature arches were designed by Minoru Yamasaki, who would later go on to design the World Trade Center in New York."),
                            new SlideshowSlideModel("Slideshows/Location/PacificScienceCenterC.jpg",
                                                    string.Empty,
                                                    "In the Science Center’s 8 buildings you can find IMAX theaters, a laser dome, as well as educational exhibits like the Tropical Butterfly House and the Wellbody Academy."),
                        }),
                    new LocationData(LocationEnum.SeattleCenterArmory, "Seattle Center Armory", 47.621550f, -122.350940f, IsIn.NearNeedle | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/SeattleCenterArmoryA.jpg",
                                                    "© Jordan Vale Photography",
                                                    "Originally built in 1939 as an actual Armory Building, it housed the 146th Field Artillery and its half-ton tanks."),
                            new SlideshowSlideModel("Slideshows/Location/SeattleCenterArmoryB.jpg",
                                                    "© Jordan Vale Photography",
                                                    "While the basement still has markings from the old firing range, the Seattle Center Armory now houses a food court, the Children’s Museum, and two local theaters."),
                            new SlideshowSlideModel("Slideshows/Location/SeattleCenterArmoryC.jpg",
                                                    "Courtesy of Seattle Center / Taylor M Reed",
                                                    "At the “Center of the Center” you can take in the sights and sounds of Seattle Center on the new 60-foot outdoor deck while enjoying fresh, local foods and beverages."),
                        }),
                    new LocationData(LocationEnum.Siff, "SIFF", 47.622350f, -122.353806f, IsIn.NearNeedle | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/SiffA.jpg",
                                                    string.Empty,
                                                    "SIFF or The Seattle International Film Festival, is one of the top film festivals in the United States with over 160,000 attendees each year."),
                            new SlideshowSlideModel("Slideshows/Location/SiffB.jpg",
                                                    string.Empty,
                                                    "SIFF’s offices are located in the SIFF Film Center, located at the Seattle Center. SIFF recently opened a number of year-round theaters."),
                        }),
                    new LocationData(LocationEnum.The5PointCafe, "The 5 Point Café Periscope", 47.618168f, -122.347390f, IsIn.NearNeedle | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/The5PointCafeA.jpg",
                                                    string.Empty,
                                                    "The Five Point Café has been open 24 hours a day since 1929. The men’s restroom features a periscope to view the Needle."),
                        }),
                    new LocationData(LocationEnum.TheMonorail, "The Monorail", 47.621246f, -122.349730f, IsIn.NearNeedle | IsIn.Compass,
                        new List<SlideshowSlideModel>
                        {
                            new SlideshowSlideModel("Slideshows/Location/TheMonorailA.jpg",
                                                    "MOHAI 65.3598.26.33",
                                                    "The Monorail was built in 1962 for the World’s Fair. During those 6 months 8 million people rode it, traveling to and from the fairgrounds."),
                            new SlideshowSlideModel("Slideshows/Location/TheMonorailB.jpg",
                                                    "Seattle Monorail",
                                                    "At the time it was built, the Monorail was the nation’s first full-scale commercial monorail system. The original trains are still in service today."),
                            new SlideshowSlideModel("Slideshows/Location/TheMonorailC.jpg",
                                                    "Seattle Monorail",
                                                    "The EMP sits at the northern end of the Monorail’s line. The building was designed so that the monorail passes through it on its way to the Seattle Center terminal."),
                            new SlideshowSlideModel("Slideshows/Location/TheMonorailD.jpg",
                                                    string.Empty,
                                                    "Today the Monorail carries over 2 million passengers each year and is used by locals to travel to and from downtown to the Seattle Center."),
                        }),
                };
            }
            // Reached on every read. The value is never null here, because a null field is
            // replaced with the newly built list just above before this return.
            return _allLocations;
        }
    }
}
