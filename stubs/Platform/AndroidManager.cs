// Stand-in for the game's device bridge AndroidManager (alarms, vibration, sound, ads on the Android
// side) and the Branodor sign-in SDK behind it. Device requests are recorded; sign-in calls answer
// success at once through the callback they are given.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class AndroidManager : MonoBehaviour
{
	static AndroidManager s_instance;

	// The one manager in the scene, created on a new GameObject when there is none.
	public static AndroidManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = (AndroidManager)FindObjectOfType(typeof(AndroidManager));
				if (s_instance == null)
				{
					s_instance = (AndroidManager)new GameObject(typeof(AndroidManager).Name).AddComponent(typeof(AndroidManager));
				}
			}
			return s_instance;
		}
	}

	// Each request and SDK call, its name and arguments joined with '|', e.g. "requestVibrate|300".
	public List<string> lstRequest = new List<string>();

	// The CODE the sign-in SDK's logout answers: 0 (success) unless a test sets a failure.
	public int iLogoutCode = 0;

	// Where the device's answers go; each gets the answer text.
	public Action<string> onCheckAppEvent;
	public Action<string> onCheckTimeEvent;
	public Action<string> onCheckNetworkStateFileEvent;

	// Asks whether the app with this package name is installed; the device answers through onCheckAppEvent.
	public void requestCheckApp(string strPackageName)
	{
		Record("requestCheckApp", strPackageName);
	}

	public void requestAd()
	{
		Record("requestAd");
	}

	public void requestAd2()
	{
		Record("requestAd2");
	}

	public void requestAd3()
	{
		Record("requestAd3");
	}

	public void requestAlarm(string strActivity, string strTitle, string strMessage, bool bOn)
	{
		Record("requestAlarm", strActivity, strTitle, strMessage, bOn);
	}

	public void requestSetFX(string strOn)
	{
		Record("requestSetFX", strOn);
	}

	public void requestVibrate(long lTime)
	{
		Record("requestVibrate", lTime);
	}

	// ---------------------------------------------------------------- sign-in SDK
	// Every answer is a JSON object whose CODE is 0 for success.

	/// <summary>
	/// Signs in as a MEMBER account. The uid and access key are derived from
	/// SystemInfo.deviceUniqueIdentifier, so one device always gets the same account.
	/// </summary>
	public void BranodorLoginSdk_CallLogin(Action<string> callback)
	{
		Record("BranodorLoginSdk_CallLogin");
		string strDevice = SystemInfo.deviceUniqueIdentifier;
		Answer(callback, new Dictionary<string, object>
		{
			{ "CODE", 0 },
			{ "PARAM_LOGIN_TYPE", "MEMBER" },
			{ "PARAM_USER_UID", Hash("uid", strDevice).Substring(0, 16) },
			{ "PARAM_USER_ACCESS_KEY", Hash("accesskey", strDevice) },
			{ "PARAM_USER_ACCOUNT_TYPE", "1" },
		});
	}

	public void BranodorLoginSdk_CallLoginUtil1(Action<string> callback)
	{
		Record("BranodorLoginSdk_CallLoginUtil1");
		AnswerSuccess(callback);
	}

	public void BranodorLoginSdk_CallLoginUtil2(Action<string> callback)
	{
		Record("BranodorLoginSdk_CallLoginUtil2");
		AnswerSuccess(callback);
	}

	public void BranodorLoginSdk_CallLoginUtil3(Action<string> callback)
	{
		Record("BranodorLoginSdk_CallLoginUtil3");
		AnswerSuccess(callback);
	}

	public void BranodorLoginSdk_CallLogout(Action<string> callback)
	{
		Record("BranodorLoginSdk_CallLogout");
		Answer(callback, new Dictionary<string, object> { { "CODE", iLogoutCode } });
	}

	public void BranodorLoginSdk_CallGoogleLogOut(Action<string> callback)
	{
		Record("BranodorLoginSdk_CallGoogleLogOut");
		AnswerSuccess(callback);
	}

	// Opens the platform's own page.
	public void BranodorLoginSdk_CallBranodorPlatForm(Action<string> callback)
	{
		Record("BranodorLoginSdk_CallBranodorPlatForm");
		AnswerSuccess(callback);
	}

	public void BranodorLoginSdk_CallRegisterLeaderboards(Action<string> callback, string strLeaderboardId, int iScore)
	{
		Record("BranodorLoginSdk_CallRegisterLeaderboards", strLeaderboardId, iScore);
		AnswerSuccess(callback);
	}

	public void BranodorLoginSdk_CallRegisterAchievements(Action<string> callback, string strAchievementId)
	{
		Record("BranodorLoginSdk_CallRegisterAchievements", strAchievementId);
		AnswerSuccess(callback);
	}

	void Record(string strName, params object[] aArg)
	{
		StringBuilder sb = new StringBuilder(strName);
		for (int i = 0; i < aArg.Length; i++)
		{
			sb.Append('|');
			sb.Append(Convert.ToString(aArg[i], System.Globalization.CultureInfo.InvariantCulture));
		}
		lstRequest.Add(sb.ToString());
	}

	static void AnswerSuccess(Action<string> callback)
	{
		Answer(callback, new Dictionary<string, object> { { "CODE", 0 } });
	}

	static void Answer(Action<string> callback, Dictionary<string, object> dicAnswer)
	{
		if (callback == null) { return; }
		callback(JsonSerializer.Serialize(dicAnswer));
	}

	static string Hash(string strPurpose, string strValue)
	{
		byte[] aHash = SHA256.HashData(Encoding.UTF8.GetBytes(strPurpose + ":" + strValue));
		return Convert.ToHexString(aHash).ToLowerInvariant();
	}
}
