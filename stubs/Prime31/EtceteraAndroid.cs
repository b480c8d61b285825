// Stand-in for Prime31's Etcetera Android plug-in (EtceteraAndroid, EtceteraAndroidManager): native alerts and photo choosers stay open until the host answers them.
using System;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action alertCancelledEvent;
		public static event Action<string> photoChooserSucceededEvent;
		public static event Action<string> albumChooserSucceededEvent;

		static string[] openAlert;
		static string openText;
		static bool? openChooserIsAlbum;

		internal static void Open(string text, string[] buttons) { openText = text; openAlert = buttons; }

		// Host/test read: the open alert as "title: message [button|...]", null when none is open.
		public static string OpenAlert => openAlert == null ? null : openText + " [" + string.Join("|", openAlert) + "]";
		internal static void OpenChooser(bool album) { openChooserIsAlbum = album; }

		// Host/test input: press a button of the open alert (false when no alert is open or it has no such button).
		public static bool AnswerAlert(string buttonLabel)
		{
			string label = openAlert == null ? null : Array.Find(openAlert, b => string.Equals(b, buttonLabel, StringComparison.OrdinalIgnoreCase));
			if (label == null) return false;
			openAlert = null;
			alertButtonClickedEvent?.Invoke(label);
			return true;
		}

		// Host/test input: dismiss the open alert with the back key.
		public static bool CancelAlert()
		{
			if (openAlert == null) return false;
			openAlert = null;
			alertCancelledEvent?.Invoke();
			return true;
		}

		// Host/test input: pick an image file in the open photo or album chooser.
		public static bool AnswerPhoto(string file)
		{
			if (openChooserIsAlbum == null) return false;
			bool album = openChooserIsAlbum.Value;
			openChooserIsAlbum = null;
			string path = Path.GetFullPath(file);
			if (album) albumChooserSucceededEvent?.Invoke(path);
			else photoChooserSucceededEvent?.Invoke(path);
			return true;
		}
	}

	public class EtceteraAndroid
	{
		public static void showAlert(string title, string message, string positiveButton)
		{
			Debug.Log("[Alert] " + title + ": " + message + " [" + positiveButton + "]");
			EtceteraAndroidManager.Open(title + ": " + message, new[] { positiveButton });
		}

		// the store's rate prompt and the mail app are the device's, printed as Application.OpenURL prints (not a log line)
		public static void askForReviewNow(string title, string message, bool isAmazonAppStore) { Console.WriteLine("[Review] " + title + ": " + message); }
		public static void resetAskForReview() { }
		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { Console.WriteLine("[Email] to " + toAddress + ": " + subject); }

		public static void promptToTakePhoto(string name, bool a, bool b)
		{
			Debug.Log("[Photo] take a photo");
			EtceteraAndroidManager.OpenChooser(false);
		}

		public static void promptForPictureFromAlbum(string name)
		{
			Debug.Log("[Photo] choose from album");
			EtceteraAndroidManager.OpenChooser(true);
		}

		public static Texture2D textureFromFileAtPath(string filePath)
		{
			if (!File.Exists(filePath)) return null;
			Texture2D tex = new Texture2D(4, 4);
			tex.LoadImage(File.ReadAllBytes(filePath));
			return tex;
		}
	}
}
