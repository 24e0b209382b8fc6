using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unity's part for the scripts: the build list, the Level1 and Level2 scenes with their objects and
/// fields set as the editor would, and the screen line of the last frame.
/// </summary>
public static class LevelScene
{
	public static readonly string[] buildList = { "MainMenu", "LevelSelect", "Level1", "Level2" };
	public static GameController controller;
	public static CodeActivation activation;

	public static void Load(string levelName)
	{
		Screen.width = 1280;
		Screen.height = 720;
		Host.buildList = buildList;
		Host.buildScene = Build;
		// Level1 is index 2 and Level2 index 3, the values Application.loadedLevel then holds.
		Host.Load(Array.IndexOf(buildList, levelName));
	}

	static List<MonoBehaviour> Build(string levelName)
	{
		// Cleared first so that on a scene without scripts Describe leaves out the switch flags
		// and Program's player command is refused.
		controller = null;
		activation = null;
		if(levelName != "Level1" && levelName != "Level2")
			return new List<MonoBehaviour>();
		controller = new GameController();
		// Each public Texture field gets a texture named after the field, so Describe lists drawn
		// textures by field name, such as clockBG.
		foreach(FieldInfo field in typeof(GameController).GetFields().Where(field => field.FieldType == typeof(Texture)))
			field.SetValue(controller, new Texture { name = field.Name });
		// Styles are named 0 to 26 by their index, so a button shows up as, say, button 19.
		controller.guiSkin = new GUISkin { customStyles = Enumerable.Range(0, 27).Select(index => new GUIStyle { name = index.ToString() }).ToArray() };
		controller.Disable_Control = new GameObject();
		activation = new CodeActivation();
		activation.patrolScript = new PatrolBehavior();
		activation.AIscript = new StaticEnemyAI { enabled = false };
		activation.player = new Transform { position = new Vector3(0, 0, 0) };
		activation.enemy = new Transform { position = new Vector3(30, 0, 0) };
		return new List<MonoBehaviour> { controller, activation, activation.patrolScript, activation.AIscript };
	}

	public static string Describe()
	{
		string header = "[" + Application.loadedLevelName + " timeScale=" + Time.timeScale;
		if(controller != null)
			header += " audio=" + OnOff(controller.audio.enabled) + " controls=" + OnOff(controller.Disable_Control.activeSelf)
				+ " patrol=" + OnOff(activation.patrolScript.enabled) + " ai=" + OnOff(activation.AIscript.enabled);
		List<string> items = new List<string>();
		for(int start = 0, end; start < Host.drawn.Count; start = end)
		{
			// Adjacent equal entries collapse into one: 37 clockFG2 draws in a row become clockFG2
			// x37.
			for(end = start + 1; end < Host.drawn.Count && Host.drawn[end] == Host.drawn[start]; end++) { }
			items.Add(end - start > 1 ? Host.drawn[start] + " x" + (end - start) : Host.drawn[start]);
		}
		return header + "] " + string.Join(", ", items);
	}

	static string OnOff(bool value)
	{
		return value ? "on" : "off";
	}
}
