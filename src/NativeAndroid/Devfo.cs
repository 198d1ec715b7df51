/*
 * Wraps an Android Java library through Unity's JNI bridge behind a lazily created singleton. The
 * constructor builds one helper object per feature area and then, in Initialize, fetches the Java
 * singleton and its version and asks that Java instance for a separate Java object for each helper
 * by accessor name. After that, every helper method attaches the calling thread to the JVM and
 * forwards its arguments by Java method name to its own Java object, returning the Java result
 * where the method has one.
 */
using UnityEngine;

namespace NativeAndroid {
    public class Devfo {
        /// <summary>
        /// Assigned only inside the Instance getter, under threadLock, and never replaced once set.
        /// </summary>
        static Devfo instance;
        static readonly Object threadLock = new Object();
        readonly DevfoContacts devfoContacts;
        readonly DevfoDevice devfoDevice;
        readonly DevfoDialog devfoDialog;
        readonly DevfoPackageManager devfoPackageManager;
        readonly DevfoProgressDialog devfoProgressDialog;
        readonly DevfoShare devfoShare;
        readonly DevfoSMS devfoSMS;
        readonly DevfoToast devfoToast;
        readonly DevfoWebView devfoWebView;

        /// <summary>
        /// Java class name and method names looked up over JNI; each accessor constant is paired
        /// with exactly one helper in Initialize, so any rename has to match the Java side.
        /// </summary>
        static readonly string NATIVE_DEVFO_CLASSNAME = "com.devfo.Devfo";
        static readonly string DEVFO_GETINSTANCE = "getInstance";
        static readonly string DEVFO_GETCONTACTS = "getContacts";
        static readonly string DEVFO_GETDEVICE = "getDevice";
        static readonly string DEVFO_GETDIALOG = "getDialog";
        static readonly string DEVFO_GETPACKAGEMANAGER = "getPManager";
        static readonly string DEVFO_GETPROGRESSDIALOG = "getProgressDialog";
        static readonly string DEVFO_GETSHARE = "getShareIntent";
        static readonly string DEVFO_GETSMS = "getSms";
        static readonly string DEVFO_GETTOAST = "getToast";
        static readonly string DEVFO_GETWEBVIEW = "getWebView";
        static readonly string DEVFO_LIB_VERSION = "getVersion";

        /// <summary>
        /// Set in Initialize from the library's static version method.
        /// </summary>
        string version;

        /// <summary>
        /// The helpers must be constructed before Initialize runs, because Initialize calls each
        /// helper's own Initialize; reordering these steps would make those calls throw a
        /// NullReferenceException.
        /// </summary>
        protected Devfo() {
            devfoContacts = new DevfoContacts();
            devfoDevice = new DevfoDevice();
            devfoDialog = new DevfoDialog();
            devfoPackageManager = new DevfoPackageManager();
            devfoProgressDialog = new DevfoProgressDialog();
            devfoShare = new DevfoShare();
            devfoSMS = new DevfoSMS();
            devfoToast = new DevfoToast();
            devfoWebView = new DevfoWebView();

            Initialize();
        }

        /// <summary>
        /// The lock makes the null check and the construction one step, so two threads reading
        /// Instance at once still get a single Devfo and a single JNI setup. If the constructor
        /// throws, instance stays null and the next read tries to construct it again.
        /// </summary>
        public static Devfo Instance {
            get {
                lock (threadLock) {
                    if (instance == null) {
                        instance = new Devfo();
                    }
                    return instance;
                }
            }
        }

        public DevfoContacts Contacts {
            get {
                return devfoContacts;
            }
        }

        public DevfoDevice Device {
            get {
                return devfoDevice;
            }
        }

        public DevfoDialog Dialog {
            get {
                return devfoDialog;
            }
        }

        public DevfoPackageManager PackageManger {
            get {
                return devfoPackageManager;
            }
        }

        public DevfoProgressDialog ProgressDialog {
            get {
                return devfoProgressDialog;
            }
        }

        public DevfoShare Share {
            get {
                return devfoShare;
            }
        }

        public DevfoSMS SMS {
            get {
                return devfoSMS;
            }
        }

        public DevfoToast Toast {
            get {
                return devfoToast;
            }
        }

        public string Version {
            get {
                return version;
            }
        }

        /// <summary>
        /// The thread is attached first because JNI calls from a thread that is not attached to the
        /// JVM fail. The instance and the version both come from static Java methods; each helper
        /// then receives the same Java instance together with its own accessor name.
        /// </summary>
        void Initialize() {
            AndroidJNI.AttachCurrentThread();
            var devfoClass = new AndroidJavaClass(NATIVE_DEVFO_CLASSNAME);
            AndroidJavaObject devfo = devfoClass.CallStatic<AndroidJavaObject>(DEVFO_GETINSTANCE);
            version = devfoClass.CallStatic<string>(DEVFO_LIB_VERSION);

            devfoContacts.Initialize(devfo, DEVFO_GETCONTACTS);
            devfoDevice.Initialize(devfo, DEVFO_GETDEVICE);
            devfoDialog.Initialize(devfo, DEVFO_GETDIALOG);
            devfoPackageManager.Initialize(devfo, DEVFO_GETPACKAGEMANAGER);
            devfoProgressDialog.Initialize(devfo, DEVFO_GETPROGRESSDIALOG);
            devfoShare.Initialize(devfo, DEVFO_GETSHARE);
            devfoSMS.Initialize(devfo, DEVFO_GETSMS);
            devfoToast.Initialize(devfo, DEVFO_GETTOAST);
            devfoWebView.Initialize(devfo, DEVFO_GETWEBVIEW);
        }

        /// <summary>
        /// Base for every feature helper: holds the Java object on which the derived class invokes
        /// methods by name. The field is null until Initialize runs, so calling any helper method
        /// before that throws a NullReferenceException.
        /// </summary>
        public class DevfoHelper {
            protected AndroidJavaObject devfo;

            public DevfoHelper() {

            }

            public void Initialize(AndroidJavaObject devfo, string accessor) {
                // Keeps the object returned by the accessor, not the shared Java instance; the
                // parameter shadows the field, which is why the assignment needs this.
                this.devfo = devfo.Call<AndroidJavaObject>(accessor);
            }
        }

        public class DevfoContacts : DevfoHelper {
            public DevfoContacts() : base() {

            }

            /// <summary>
            /// Both lookups are void here, so whatever the Java methods produce is not returned to
            /// the caller.
            /// </summary>
            public void GetContactDetailsFromPhone(string phoneNumber) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("getIdFromPhoneNumber", phoneNumber);
            }

            public void GetContactDetailsFromEmail(string emailAddress) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("getIdFromEmail", emailAddress);
            }
        }

        /// <summary>
        /// Each getter attaches the calling thread itself, so these calls do not depend on the
        /// thread that created Devfo.
        /// </summary>
        public class DevfoDevice : DevfoHelper {
            public DevfoDevice() : base() {

            }

            public string GetDeviceId() {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<string>("getDeviceId");
            }

            public string GetVersionName() {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<string>("getVersionName");
            }

            public int GetVersionCode() {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<int>("getVersionCode");
            }

            public bool HasConnection() {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<bool>("hasConnection");
            }

            public string GetDevicePhoneNumber() {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<string>("getDevicePhoneNumber");
            }

            public string GetVmHeapStats() {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<string>("getVmHeapStats");
            }

            public string GetCountryCode() {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<string>("getCountryCode");
            }
        }

        public class DevfoDialog : DevfoHelper {
            /// <summary>
            /// Shared zero-length array passed for every unused button slot, so the Java method
            /// always receives three arrays rather than null.
            /// </summary>
            string[] emptyString = new string[0];

            public DevfoDialog() : base() {
            }

            public void ShowNativeDialog(string message) {
                this.ShowNativeDialog(message, emptyString, emptyString, emptyString);
            }

            /// <summary>
            /// Passes a two-element pair whose second entry is "dismiss", which passes the check in
            /// the four-array overload without a warning.
            /// </summary>
            public void ShowNativeDialogOK(string message) {
                this.ShowNativeDialog(message, new string[] { "OK", "dismiss" }, emptyString, emptyString);
            }

            public void ShowNativeDialog(string message, string[] button1) {
                this.ShowNativeDialog(message, button1, emptyString, emptyString);
            }

            public void ShowNativeDialog(string message, string[] button1, string[] button2) {
                this.ShowNativeDialog(message, button1, button2, emptyString);
            }

            /// <summary>
            /// A two-element button1 whose second entry is not "dismiss" only logs a warning, and
            /// the dialog is still shown with the arrays as given; any other length skips the check
            /// entirely.
            /// </summary>
            public void ShowNativeDialog(string message, string[] button1, string[] button2, string[] button3) {
                if ((button1.Length == 2) && (!button1[1].Equals("dismiss"))) {
                    Debug.LogWarning("ShowNativeDialog: Incorrect paramater size of: " + button1.Length);
                }
                AndroidJNI.AttachCurrentThread();
                devfo.Call("showDialog", message, button1, button2, button3);
            }
        }

        public class DevfoPackageManager : DevfoHelper {
            public DevfoPackageManager() : base() {

            }

            public bool IsSafeMode() {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<bool>("isSafeMode");
            }

            public bool HasPermission(string permissionName, string packageName) {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<bool>("hasPermission", permissionName, packageName);
            }

            public string GetInstalledApplications(bool getSysPackages) {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<string>("getInstalledApplications", getSysPackages);
            }

            public void RemoveAppIcon() {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("removeAppIcon");
            }

            public void StartApplication(string application) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("startApplication", application);
            }

            public string GetPackageInfo(string packageName) {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<string>("getPackageInfo", packageName, 1);
            }

            /// <summary>
            /// The int array travels as one Java argument next to async, because an int[] cannot
            /// convert to object[] and so is not spread into the params list.
            /// </summary>
            public bool addPermission(int[] permissions, bool async) {
                AndroidJNI.AttachCurrentThread();
                return devfo.Call<bool>("addPermission", permissions, async);
            }

            public void RemovePermission(string permission) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("removePermission", permission);
            }
        }

        /// <summary>
        /// The three ShowSpinnerDialog overloads call the same Java method name with two, three or
        /// four arguments, so the Java side has to provide a matching overload for each count.
        /// </summary>
        public class DevfoProgressDialog : DevfoHelper {
            public DevfoProgressDialog() : base() {

            }

            public void ShowSpinnerDialog(string title, string message) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("ShowSpinnerDialog", title, message);
            }

            public void ShowSpinnerDialog(string title, string message, bool cancelable) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("ShowSpinnerDialog", title, message, cancelable);
            }
            public void ShowSpinnerDialog(string title, string message, bool cancelable, string[] cancelCallback) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("ShowSpinnerDialog", title, message, cancelable, cancelCallback);
            }

            public void ShowProgressDialog(string title, string message, bool cancelable, string[] cancelCallback,
                                           int maxBarValue, bool autoClose) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("ShowProgressDialog", title, message, cancelable, cancelCallback, maxBarValue, autoClose);
            }

            public void UpdateProgressDialog(int progress) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("UpdateProgressDialog", progress);
            }

            public void DismissProgressDialog() {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("DismissProgressDialog");
            }
        }

        public class DevfoShare : DevfoHelper {
            public DevfoShare() : base() {

            }

            public void ShareText(string body, string subject, string chooseDialogTitle) {
                // A null or empty body is replaced with a fixed default message before the call;
                // subject and chooseDialogTitle pass through unchanged, even when null.
                if (string.IsNullOrEmpty(body)) body = "Shared from my Skyline Tower App";

                AndroidJNI.AttachCurrentThread();
                devfo.Call("shareText", body, subject, chooseDialogTitle);
            }

            public void ShareImage(string path, string chooseDialogTitle) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("shareImage", path, chooseDialogTitle);
            }

            public void ShareGeneric(string type, string body, string subject, string chooseDialogTitle) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("shareGeneric", type, body, subject, chooseDialogTitle);
            }
        }

        public class DevfoSMS : DevfoHelper {
            public DevfoSMS() : base() {
            }

            /// <summary>
            /// All three overloads build a two-element array of number then message, using empty
            /// strings for the parts not given, so launch always sends exactly two entries.
            /// </summary>
            public void LaunchSMSActivity() {
                string[] param = new string[] { string.Empty, string.Empty };
                launch(param);
            }

            public void LaunchSMSActivity(string number, string msg) {
                string[] param = new string[] { number, msg };
                launch(param);
            }

            public void LaunchSMSActivity(string number) {
                string[] param = new string[] { number, string.Empty };
                launch(param);
            }

            void launch(string[] param) {
                AndroidJNI.AttachCurrentThread();
                // The cast to object makes the string array a single Java argument; without it, C#
                // would take the string[] as the params object[] itself and pass the number and
                // the message as two separate arguments.
                devfo.Call("launchSmsActivity", (object)param);
            }
        }

        public class DevfoToast : DevfoHelper {
            public DevfoToast() : base() {
            }

            public void ShowToastShort(string message) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("showToastShort", message);
            }

            public void ShowToastLong(string message) {
                AndroidJNI.AttachCurrentThread();
                devfo.Call("showToastLong", message);
            }
        }

        /// <summary>
        /// Declares no methods of its own, yet Devfo's Initialize still fetches its Java object
        /// like every other helper's.
        /// </summary>
        public class DevfoWebView : DevfoHelper {
            public DevfoWebView() : base() {
            }
        }
    }
}
