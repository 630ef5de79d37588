using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

/// <summary>The game server stand-in, started once for the test run as the README's start command does.</summary>
public static class Server
{
	static Process process;
	public static int Port;
	public static readonly string StateFolder = Path.Combine(Path.GetTempPath(), "game-server-tests-" + Guid.NewGuid().ToString("N"));

	public static void Start()
	{
		if(process != null)
			return;
		string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameServer.exe");
		process = Process.Start(new ProcessStartInfo("mono", exe + " " + Port + " " + StateFolder + " " + Process.GetCurrentProcess().Id) { UseShellExecute = false, RedirectStandardOutput = true });
		string line = process.StandardOutput.ReadLine();
		Port = int.Parse(line.Split(' ')[1]);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port + "/");
	}

	public static void Stop()
	{
		process.Kill();
		process.WaitForExit();
		process = null;
	}

	public static List<GameServer.Account> Accounts()
	{
		using(FileStream f = File.OpenRead(Path.Combine(StateFolder, "accounts.xml")))
			return ((GameServer.State)new XmlSerializer(typeof(GameServer.State)).Deserialize(f)).Accounts;
	}

	/// <summary>An account as the server has saved it.</summary>
	public static GameServer.Account Saved(string id)
	{
		return Accounts().Find(account => account.ID == id);
	}

	/// <summary>Another player, made as the server makes a registered account (the server restarts to read it).</summary>
	public static GameServer.Account Create(string name)
	{
		Start();
		Stop();
		GameServer.Store store = new GameServer.Store(StateFolder);
		GameServer.Account account = store.Create(name, "-1");
		Start();
		return account;
	}

	/// <summary>Changes an account in the saved state and restarts the server on the same port to read it.</summary>
	public static void Edit(string id, Action<GameServer.Account> change)
	{
		Stop();
		GameServer.Store store = new GameServer.Store(StateFolder);
		change(store.Find(id));
		store.Save();
		Start();
	}
}

/// <summary>Launches the game as a fresh process would and drives it through Play's typed input.</summary>
public static class Game
{
	public static string DataPath;

	/// <summary>A new launch: the game's statics as at process start, then Play starts level 0.</summary>
	public static void Launch(string dataPath = null)
	{
		Server.Start();
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-data-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		foreach(Type type in typeof(Master).Assembly.GetTypes())
		{
			if(type.IsGenericTypeDefinition)
				continue;
			foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if(!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, null);
			if(type.TypeInitializer != null)
				type.TypeInitializer.Invoke(null, null);
		}
		Play.Start();
	}

	/// <summary>Launches and waits for the login level's intro page.</summary>
	public static void ToLoginPage(string dataPath = null)
	{
		Launch(dataPath);
		Until(() => Application.loadedLevel == 1 && Pages.pageState == LoginUseMainFlow.INTRO_PAGE);
	}

	public static MainPageUseMainFlow Flow { get { return GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>(); } }

	public static PageHandleMaster Pages { get { return GameObject.Find("GameFlowControl").GetComponent<PageHandleMaster>(); } }

	public static string Run(params string[] commands)
	{
		string output = string.Empty;
		foreach(string command in commands)
			output += Play.Command(command);
		return output;
	}

	/// <summary>
	/// Runs frames until the condition holds, then one more so that the screen follows; fails after
	/// ten seconds of game time.
	/// </summary>
	public static void Until(Func<bool> condition)
	{
		for(int i = 0; !condition(); i++)
		{
			Assert.True(i < 600, "the game did not get there");
			Host.Frame();
		}
		Host.Frame();
	}

	public static string Text(string path)
	{
		return Play.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>From the intro page of a new device: terms, name, register. Returns the new account's id.</summary>
	public static string Register(string name)
	{
		Run("call LoginUseButtonAction.LoginButtonOnClick");
		Until(() => Pages.pageState == LoginUseMainFlow.CONFIRM_PAGE && Pages.checkNoSituation());
		Run("call LoginUseButtonAction.AcceptButtonOnClick", "frames 1", "type InputPanel/Input " + name, "call LoginUseButtonAction.RegSubmitButtonOnClick");
		Until(() => Pages.pageState == LoginUseMainFlow.INTRO_PAGE);
		Run("tap AlertPanel/Button", "frames 2");
		LoadExternalDataUtility.getID();
		return DataMaster.ID;
	}

	/// <summary>
	/// A new player past the first draw (and with any other change to the account), logged in and on
	/// the main page's home. Returns the account.
	/// </summary>
	public static GameServer.Account ToMainPage(string name, Action<GameServer.Account> change = null)
	{
		ToLoginPage();
		string id = Register(name);
		Server.Edit(id, account =>
		{
			account.FirstDraw = "1";
			if(change != null)
				change(account);
		});
		Run("call LoginUseButtonAction.LoginButtonOnClick");
		Until(() => Application.loadedLevel == 2 && Pages.pageState == 1);
		return Server.Accounts().Find(account => account.ID == id);
	}

	/// <summary>From the main page's home, with the welcome pop-up closed, a button that loads a page, and that page, built.</summary>
	public static GameServer.Account ToPage(string name, Action<GameServer.Account> change, string button, int page)
	{
		GameServer.Account account = ToMainPage(name, change);
		Run("call MainPageUsePopUpGiftMessageShow.finish", "frames 1", "call MainPageUseButtonAction." + button);
		Until(() => Pages.pageState == page && Pages.checkNoSituation());
		Run("frames 5");
		return account;
	}

	/// <summary>Runs the command, then closes the alert that answers it; returns the alert's text.</summary>
	public static string Answered(string command)
	{
		Run(command);
		Until(() => Pages.showAlertPanel);
		string text = Text("AlertPanel/Button/Label");
		Run("tap AlertPanel/Button");
		Until(() => Pages.checkNoSituation());
		Run("frames 5");
		return text;
	}

	/// <summary>The names of the active objects below path.</summary>
	public static string[] Rows(string path)
	{
		Transform t = Play.Find(path).transform;
		List<string> names = new List<string>();
		for(int i = 0; i < t.childCount; i++)
			if(t.GetChild(i).gameObject.activeSelf)
				names.Add(t.GetChild(i).name);
		return names.ToArray();
	}

	/// <summary>The path of the list row whose name ends with "_" and the id.</summary>
	public static string Row(string path, string id)
	{
		return path + "/" + Array.Find(Rows(path), name => name.EndsWith("_" + id));
	}

	/// <summary>Taps Login on the intro page and waits for the level the game asks for next.</summary>
	public static string LogIn()
	{
		Run("call LoginUseButtonAction.LoginButtonOnClick");
		Until(() => SceneFlowManager.sRequestStageNum.Count > 0 || Application.loadedLevel != 1);
		return SceneFlowManager.sRequestStageNum.Count > 0 ? SceneFlowManager.sRequestStageNum[0] + ";" + SceneFlowManager.sExtraDetail[0] : string.Empty;
	}
}
