// The host's part of the scene files: for each level, the named root objects with the scripts that sit
// on them, the fields that point at another of the scene's scripts or at a prefab, and the scene
// settings the code relies on. Everything else is left to the engine stand-in's blank placeholders.
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Host.RegisterLevel(0, Splash);
		Host.RegisterLevel(1, Login);
	}

	static GameObject Root(string name)
	{
		return new GameObject(name);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>A prefab: an inactive object holding its script, named as the code looks it up.</summary>
	static GameObject Prefab<T>(string name) where T : Component
	{
		GameObject prefab = Host.Prefab(Root(name));
		prefab.AddComponent<T>();
		return prefab;
	}

	static void Splash()
	{
		Root("Master").AddComponent<Master>();
		Root("SdkMaster").AddComponent<SdkMaster>().SDK_Xiaomi = Prefab<CN_Sdk_Xiaomi>("SDK_Xiaomi");
		GameObject gfc = Root("GameFlowControl");
		StartUseMainFlow flow = gfc.AddComponent<StartUseMainFlow>();
		flow.SELogo1 = Child(gfc, "SELogo1").AddComponent<AudioSource>();
		flow.SELogo2 = Child(gfc, "SELogo2").AddComponent<AudioSource>();
		Root("CompanyLogo");
	}

	/// <summary>
	/// PageHandleMaster's panels as the scene sets them up: the cover and the dims are TweenAlphas on
	/// "Texture", forward fading out (opaque to clear), that wait until the code plays them.
	/// </summary>
	static PageHandleMaster Pages(GameObject gfc)
	{
		PageHandleMaster phm = gfc.AddComponent<PageHandleMaster>();
		phm.FadeCoverPanel = Fade("FadeCoverPanel");
		phm.FadeAlertPanel = Fade("FadeAlertPanel");
		phm.FadeMiddlePanel = Fade("FadeMiddlePanel");
		phm.FadeBgPanel = Fade("FadeBgPanel");
		return phm;
	}

	static GameObject Fade(string name)
	{
		GameObject panel = Root(name);
		GameObject texture = Child(panel, "Texture");
		texture.AddComponent<UITexture>();
		TweenAlpha tween = texture.AddComponent<TweenAlpha>();
		tween.from = 1;
		tween.to = 0;
		tween.duration = 0.5f;
		tween.enabled = false;
		return panel;
	}

	static void Login()
	{
		GameObject gfc = Root("GameFlowControl");
		LoginUseMainFlow flow = gfc.AddComponent<LoginUseMainFlow>();
		flow.phm = Pages(gfc);
		gfc.AddComponent<LoginIEnumAction>();
		gfc.AddComponent<LoginRequestInterface>();
		gfc.AddComponent<LoginUseCheckDLC>();
		gfc.AddComponent<LoginUseButtonAction>();
		flow.DataMasterGameObject = Prefab<DataMaster>("DataMaster");
	}
}
