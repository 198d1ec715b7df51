/*
 * Drives the sharing, dialing and gallery code and checks the Java calls it records in
 * AndroidJavaObject.Calls, or the URL in Engine.OpenedUrls, by method, target and arguments.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Share, toast and dial through Android.</summary>
public class AndroidTests : EngineTest
{
    /// <summary>
    /// Single fails unless exactly one recorded call has this method name, so each lookup also
    /// asserts a single call.
    /// </summary>
    static AndroidJavaObject.JniCall call(string method)
    {
        return AndroidJavaObject.Calls.Single(c => c.Method == method);
    }

    [Fact]
    public void SharingAndToastingReachTheirOwnNativeHelpers()
    {
        NativeBridge.Instance.ShareText("my text", "Subject", "Share via");
        NativeBridge.Instance.ShareImage("/data/shot.png", "Share picture");
        NativeBridge.Instance.ShowToastLong("Saved");
        NativeAndroid.Devfo.Instance.SMS.LaunchSMSActivity("2065550100", "Hi");

        var text = call("shareText");
        var image = call("shareImage");
        var toast = call("showToastLong");
        Assert.Equal("com.devfo.Devfo.getInstance().getShareIntent()", text.ClassName);
        Assert.Equal(new object[] { "my text", "Subject", "Share via" }, text.Args);
        // Both shares are expected on the same Java object; the toast's target comes from a
        // different call chain.
        Assert.Same(text.Target, image.Target);
        Assert.Equal(new object[] { "/data/shot.png", "Share picture" }, image.Args);
        Assert.Equal("com.devfo.Devfo.getInstance().getToast()", toast.ClassName);
        Assert.Equal(new object[] { "Saved" }, toast.Args);
        // The SMS number and message arrive packed as one string[] argument, which Assert.Single
        // unwraps.
        Assert.Equal(new[] { "2065550100", "Hi" }, (string[])Assert.Single(call("launchSmsActivity").Args));
    }

    [Fact]
    public void DialingThePhoneNumberOpensItsDigits()
    {
        var phone = Scenes.Ui("Phone", null, typeof(PhoneNumber)).GetComponent<PhoneNumber>();
        phone.PhoneText = Scenes.Label("PhoneText", phone.transform);
        phone.PhoneText.text = "+1 (206) 555-0100";
        Engine.Step();

        phone.RunPhoneNumber();

        Assert.Equal(new[] { "tel://+12065550100" }, Engine.OpenedUrls);
    }

    [Fact]
    public void OpenGalleryStartsAnActivityOnAndroidOnly()
    {
        Android.OpenGallery();
        // Before the platform is set to Android, no Java call is recorded.
        Assert.Empty(AndroidJavaObject.Calls);

        Application.platform = RuntimePlatform.Android;
        Android.OpenGallery();
        var start = call("startActivity");
        Assert.Equal("com.unity3d.player.UnityPlayer.currentActivity()", start.ClassName);
        Assert.Equal("android.content.Intent", ((AndroidJavaObject)start.Args[0]).ClassName);
    }
}
