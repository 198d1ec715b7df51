using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: registers the scenes, loads the first one and runs frames. Each
/// argument is a page the user taps, switched to through the menu as a menu button would.
/// </summary>
public static class Program
{
    static readonly Type[] pageEnums = {
        typeof(PageModel.MenuEnum), typeof(PageModel.NearTheNeedleEnum), typeof(PageModel.OutOfAppEnum),
        typeof(PageModel.SlideshowEnum), typeof(PageModel.PageSceneEnum) };

    public static int Main(string[] args)
    {
        Scenes.Register();
        Application.LoadLevel(PageModel.PageSceneEnum.MenuPhone.ToString());
        Engine.Run(1f);
        show();
        foreach (string arg in args)
        {
            Type type = pageEnums.FirstOrDefault(t => Enum.IsDefined(t, arg));
            if (type == null) { Console.Error.WriteLine("No page named " + arg); return 2; }
            Console.WriteLine();
            Console.WriteLine("> tap " + arg);
            Globals.Instance.Menu.SwitchToPage((Enum)Enum.Parse(type, arg));
            Engine.Run(1f);
            show();
        }
        return 0;
    }

    /// <summary>The current page, the top bar's title and the texts the page shows.</summary>
    static void show()
    {
        Console.WriteLine("Page: " + Globals.Instance.CurrentPage.PageName + " (scene " + Application.loadedLevelName + ")");
        Console.WriteLine("Title: " + Globals.Instance.Menu.Title.text);
        var texts = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t != Globals.Instance.Menu.Title && !string.IsNullOrEmpty(t.text)).ToList();
        foreach (Text text in texts.Take(8))
            Console.WriteLine("  " + text.name + ": " + (text.text.Length > 70 ? text.text.Substring(0, 70) + "…" : text.text));
        if (texts.Count > 8) Console.WriteLine("  … and " + (texts.Count - 8) + " more");
    }
}
