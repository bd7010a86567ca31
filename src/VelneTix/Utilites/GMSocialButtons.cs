/*
 * Connects three buttons to URLs: a privacy page chosen by the app's bundle identifier, and
 * Facebook and VK share links to the app's Google Play page. Start reads the bundle identifier
 * first, because all three URL builders depend on it. Each URL is built once and captured by its
 * button's listener.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelneTix.Utilites
{
	//Взаимодействие с кнопками социальных сетей
	public class GMSocialButtons : MonoBehaviour 
	{
		//Store URL prefix for iOS
		private const string IOS_URL_CONSTANT_PART = "https://itunes.apple.com/ru/app/id";
		//Store URL prefix for Android
		private const string ANDROID_URL_CONSTANT_PART = "https://play.google.com/store/apps/details?id=";

		//In "m" format
		//https://m.facebook.com/sharer.php?u=https://play.google.com/store/apps/details?id=com.company.app

		//In "www" format
		//https://www.facebook.com/sharer.php?u=https://play.google.com/store/apps/details?id=com.company.app

		//Также можно указать описание &description=описание

		//Ссылка на приложение для iOS
		[Tooltip("Ссылка на приложение для iOS")]
		public string ios_identifier;

		//Заголовок приложения
		[Tooltip("Заголовок приложения")]
		public string title;

		//Описание приложения
		[Tooltip("Описание приложения")]
		public string description;

		//Ссылка сетей
		[Header("Button refs")]
		public Button facebookButton;
		public Button vkButton;
		public Button privacyButton;

		private string bundle;
		private string privacyButtonURL;

		private void Start()
		{
			//Bundle
			bundle = Application.bundleIdentifier;

			// These run after bundle is set, because each Get…URL method reads it.
			SetUpButton(privacyButton, GetPrivacyURL());
			SetUpButton(facebookButton, GetFacebookURL());
			SetUpButton(vkButton, GetVkURL());
		}

		private void SetUpButton(Button button, string url)
		{
			// The listener keeps the URL built in Start, so later changes to title or description
			// do not reach an already wired button.
			button.onClick.AddListener(() =>
                {
					Application.OpenURL(url);
				});
		}

		private string GetVkURL()
		{
			string result = "http://vkontakte.ru/share.php?";
			// The shared link is always the Play store page formed from the bundle identifier.
			result += "url=" + ANDROID_URL_CONSTANT_PART + bundle;

			// Title and description are optional. Each is added only when non-empty and is
			// percent-encoded with Uri.EscapeDataString.
			if (!string.IsNullOrEmpty(title))
			{
				result += "&title=" + System.Uri.EscapeDataString(title);
			}

			if (!string.IsNullOrEmpty(description))
			{
				result += "&description=" + System.Uri.EscapeDataString(description);
			}

			return result;
		}

		private string GetFacebookURL()
		{
			string result = "http://m.facebook.com/sharer.php?u=";
			result += ANDROID_URL_CONSTANT_PART + bundle;

			return result;
		}

		private string GetPrivacyURL()
		{
			// Only the first 15 characters decide the privacy page. Every case label is exactly 15
			// characters long, so a bundle such as "com.blockygames.wolf" matches
			// "com.blockygames", while any shorter bundle falls through to the default.
			string game = bundle.Length >= 15 ? bundle.Substring(0, 15) : bundle;

			switch (game)
			{
				case "com.gamemaveric": return "http://studio-one.example/privacy/";
				case "com.wildanimals": return "http://studio-two.example/privacy/";
				case "com.blockygames": return "http://studio-three.example/privacy/";
				case "com.games3dhere": return "http://studio-four.example/privacy/";
				case "com.jackpotgame": return "http://studio-five.example/privacy/";
				default:
					// An unmatched prefix logs an error, and the privacy button then opens the
					// empty string.
					Debug.LogError("VelneTix.Utilites.GMSocialButtons: Unknown account");
					return string.Empty;
			}
		}
	}
}
