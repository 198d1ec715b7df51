/*
 * A lazily created, lock-guarded singleton that forwards text and image sharing and long toasts to
 * the matching Devfo helpers. The first forwarded call creates Devfo and runs its JNI setup, so
 * that setup cost and any failure in it show up there.
 */
using UnityEngine;
using NativeAndroid;

public class NativeBridge {

    static NativeBridge instance;
    static readonly Object threadLock = new Object();

    public NativeBridge() {

    }

    public static NativeBridge Instance {
        get {
            lock (threadLock) {
                if (instance == null) {
                    instance = new NativeBridge();
                }
                return instance;
            }
        }
    }

    public void ShareText(string body, string subject, string chooseDialogTitle) {
        Devfo.Instance.Share.ShareText(body, subject, chooseDialogTitle);
    }

    public void ShowToastLong(string message) {
        Devfo.Instance.Toast.ShowToastLong(message);
    }

    public void ShareImage(string imagePath, string dialogTitle) {
        Devfo.Instance.Share.ShareImage(imagePath, dialogTitle);
    }
}
