/*
 * Debug panel for the Social API whose handlers authenticate the local user, print loaded
 * achievements to the Unity log and report 100% progress on one achievement, echoing each step to
 * a GUIDebugConsole. Start gives the login button selection focus so it can be submitted without a
 * pointer. The achievement UI and reset handlers only log the call they name.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public class GameCenterTest : MonoBehaviour
{
	[SerializeField]
	GUIDebugConsole console;

	[SerializeField]
	Button loginButton;

	[SerializeField]
	Button showAchievementsUIButton;

	[SerializeField]
	Button reportProgressButton;

	[SerializeField]
	Button resetAchievementsButton;

	/// <summary>
	/// In the editor, this platform, not the running one, picks which ID testAchievementGID maps
	/// to.
	/// </summary>
	[SerializeField]
	Platform forcePlatform;
	[SerializeField]
	string testAchievementGID;

	void Start()
	{
		console.Log("GameCenterTest console started.");
		EventSystem.current.SetSelectedGameObject(loginButton.gameObject);
	}

	public void loginButton_Submit()
	{
		// authenticate user:
		console.Log("Social.localUser.Authenticate");
		Social.localUser.Authenticate((bool success, string errorMessage) =>
		{
			if (success)
			{
				// Runs inside the authentication callback, and also prints the team player ID from
				// GameServiceManager.
				console.LogFormat("[Success] User authenticated {0} {1}", GameServiceManager.Instance.GetTeamPlayerID(), Social.localUser.userName);
			}
			else
			{
				console.LogFormat("[Error] {0}", errorMessage);
			}
		});
	}

	public void loadAchievements_Submit()
	{
		console.Log("Social.LoadAchievements");
		// load achievements (complete descriptions need to be downloaded first):
		Social.LoadAchievements(achievements =>
		{
			Debug.Log("Got " + achievements.Length + " achievement instances");

			string myAchievements = "My achievements:\n";
			foreach (IAchievement achievement in achievements)
				myAchievements += "\t" + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";

			Debug.Log(myAchievements);
		});
	}

	private static Action<IAchievement[]> pi;

	public void showAchievementsUIButton_Submit()
	{
		console.Log("Social.ShowAchievementsUI");
	}

	public void reportProgressButton_Submit()
	{
		string aid = GameServiceManager.GetAchievementID(testAchievementGID, Application.isEditor ? forcePlatform : ScriptingUtils.GetPlatform());
		console.LogFormat("Social.ReportProgress {0}", aid);
		Social.ReportProgress(aid, 100.0, (bool success) => {
			if (success)
			{
				console.LogFormat("[Success] reported progress for {0}", aid);
			}
			else
			{
				console.Log("[Error] really?");
			}
		});
	}

	public void resetAchievementsButton_Submit()
	{
		console.Log("UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements");
	}
}
