/*
 * Checks the content update that runs after login. It verifies that the progress bar moves, that
 * every file listed in the remote version.txt is present with a matching MD5, that unlisted local
 * files are removed, and that the new version is written into the encrypted data file. Md5 turns a
 * file's hash into lowercase hex with no dashes, the form of the third field of each version
 * record. The second test turns WiFi off and checks that the update asks first: cancelling
 * downloads nothing, and confirming does.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

public class UpdateTests
{
	static string Md5(string file)
	{
		// BitConverter writes bytes as dash-separated uppercase pairs, so dashes are removed and
		// the result is lowered.
		return System.BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLower();
	}

	[Fact]
	public void TheUpdateDownloadsTheListedFilesAndDeletesTheRest()
	{
		Game.ToLoginPage();
		Game.Register("Updater");
		// Seeds a char file, an unlisted txt file and a stale vip file so the asserts can see what
		// the update removes or replaces.
		Directory.CreateDirectory(Path.Combine(Game.DataPath, "char"));
		File.WriteAllText(Path.Combine(Game.DataPath, "char", "00001"), "old art");
		Directory.CreateDirectory(Path.Combine(Game.DataPath, "txt"));
		File.WriteAllText(Path.Combine(Game.DataPath, "txt", "old"), "old text");
		File.WriteAllText(Path.Combine(Game.DataPath, "txt", "vip"), "stale");

		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Game.Pages.pageState == LoginUseMainFlow.UPDATING_PAGE);
		UISlider bar = GameObject.Find("GameFlowControl").GetComponent<LoginUseCheckDLC>().ProgressBar.GetComponent<UISlider>();
		// A set keeps only distinct bar values, so more than two shows the bar passed through
		// intermediate steps, not just its start and end.
		HashSet<float> progress = new HashSet<float>();
		Game.Until(() =>
		{
			progress.Add(bar.value);
			// Polling ends once sRequestStageNum has an entry, after the update.
			return SceneFlowManager.sRequestStageNum.Count > 0;
		});
		Assert.True(progress.Count > 2);

		string versions = new WWW(Master.DLCURL + "download/version.txt").text;
		foreach(string record in SplitUtility.SplitStringByDefaultSymbol(versions))
		{
			// Fields 0, 1 and 2 are the directory, the file name and the expected MD5.
			string[] file = SplitUtility.GetStringListFrom(record.Trim(), "file");
			Assert.Equal(file[2], Md5(Path.Combine(Game.DataPath, file[0], file[1])));
		}
		Assert.False(Directory.Exists(Path.Combine(Game.DataPath, "char")));
		Assert.False(File.Exists(Path.Combine(Game.DataPath, "txt", "old")));
		// The first line of the data file, once decrypted, must hold the current DLC version in
		// dlc tags.
		Assert.Contains("[dlc]" + Master.DLC_VERSION + "[/dlc]", SecurityUtility.decryptInternalDat(File.ReadAllLines(Path.Combine(Game.DataPath, "data"))[0]));
	}

	[Fact]
	public void OffWiFiTheUpdateAsksFirst()
	{
		Game.ToLoginPage();
		Game.Register("Roamer");
		Host.WiFi = false;
		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Game.Pages.showConfirmPanel);
		Assert.Equal(LanguageSetting.getString("login_dlc_no_wifi_asking"), Game.Text("ConfirmPanel/Button/Label"));
		// The vip file is absent while the question is open, so nothing is fetched before the
		// player answers.
		Assert.False(File.Exists(Path.Combine(Game.DataPath, "txt", "vip")));
		Game.Run("tap ConfirmPanel/CancelButton");
		Game.Until(() => Application.loadedLevel == 1 && Game.Pages.pageState == LoginUseMainFlow.INTRO_PAGE);
		// Cancelling leaves the DLC version at "0000".
		Assert.Equal("0000", Master.DLC_VERSION);

		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Game.Pages.showConfirmPanel);
		Game.Run("tap ConfirmPanel/ConfirmButton");
		Game.Until(() => SceneFlowManager.sRequestStageNum.Count > 0);
		Assert.True(File.Exists(Path.Combine(Game.DataPath, "txt", "vip")));
	}
}
