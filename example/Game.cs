// The start: does Unity's part for the scripts in src/. It builds in code what the editor's levels
// and prefabs would hold, runs the frames, takes the mouse and keys from typed lines and prints
// what the screen shows.
using UnityEngine;
using UnityEngine.UI;

public static class Game {

	/// <summary>
	/// Level1 sets this, so it holds the timer, score, lose menu and current figure only while
	/// level 1 is loaded. Show and the again command check loadedLevel before they read it.
	/// </summary>
	public static InputMouseManager manager;
	public static LineRenderer trail;
	static startNewGame menu;

	static void Main () {
		Setup ();
		System.Console.WriteLine (Show ());
		string line;
		while ((line = System.Console.ReadLine ()) != null)
			System.Console.WriteLine (Do (line));
	}

	/// <summary>
	/// Registers the prefabs and levels, then loads level 0, which also clears the prefabs out of the
	/// scene.
	/// </summary>
	public static void Setup () {
		// Prefab 0 has three markers in a row, 200 apart and not sircled. Prefab 1 has four
		// sircled markers on the corners of a 200-wide square. Markers are named from 1 in this
		// order.
		Resources.Add ("prefabs/0", Placeholder (false, new Vector3 (-200, 0, -1), new Vector3 (0, 0, -1), new Vector3 (200, 0, -1)));
		Resources.Add ("prefabs/1", Placeholder (true, new Vector3 (-100, -100, -1), new Vector3 (100, -100, -1), new Vector3 (100, 100, -1), new Vector3 (-100, 100, -1)));
		Application.levels [0] = () => menu = new GameObject ("Menu").AddComponent<startNewGame> ();
		Application.levels [1] = Level1;
		Input.SetKey (KeyCode.Mouse0, false);
		Application.targetFrameRate = 50;
		Application.LoadLevel (0);
		Application.RunFrame ();
	}

	// A blank placeholder picture whose ImageToObjectChanger spawns the figure with these markers.
	static GameObject Placeholder (bool sircled, params Vector3[] markers) {
		GameObject figure = new GameObject ("Figure");
		figure.AddComponent<MaxCountChanger> ().sircled = sircled;
		for (int i = 0; i < markers.Length; i++)
			Box ((i + 1).ToString (), figure.transform, markers [i], new Vector3 (40, 40, 1));
		GameObject image = new GameObject ("Image");
		image.AddComponent<ImageToObjectChanger> ().Figure = figure;
		return image;
	}

	/// <summary>
	/// The parent is set before the position, so the position is a world position. The collider is
	/// a box of localScale around it, so a 40-wide marker catches a ray within 20 units of its
	/// centre in x and y.
	/// </summary>
	static void Box (string name, Transform parent, Vector3 position, Vector3 size) {
		GameObject box = new GameObject (name);
		box.transform.parent = parent;
		box.transform.position = position;
		box.transform.localScale = size;
		box.AddComponent<Collider> ();
	}

	static void Level1 () {
		// The tag lets Camera.main find this camera. At z -10, a screen point (x, y) becomes the
		// world point (x, y, -10), and its ray runs along +z.
		GameObject camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();
		// This covers the screen from (0, 0) to (800, 600). A camera ray meets its front face
		// after 19.5 units but a marker's after 8.5, so a marker under the mouse is hit first.
		Box ("BackGround", null, new Vector3 (Screen.width / 2, Screen.height / 2, 10), new Vector3 (Screen.width, Screen.height, 1));
		GameObject canvas = new GameObject ("Canvas");
		GameObject imageBase = new GameObject ("imageBase");
		imageBase.transform.parent = canvas.transform;
		GameObject loseMenu = new GameObject ("LoseMenu");
		loseMenu.AddComponent<WinMenuChanger> ().scoreText = loseMenu.AddComponent<Text> ();
		// It starts hidden. Show adds its score text, and again acts only while it is active.
		loseMenu.SetActive (false);
		GameObject managerObject = new GameObject ("Manager") { tag = "Manager" };
		manager = managerObject.AddComponent<InputMouseManager> ();
		manager.timer = managerObject.AddComponent<Text> ();
		manager.LoseMenu = loseMenu;
		manager.CanvasGO = canvas;
		manager.imageBase = imageBase;
		manager.figureCount = 1;
		GameObject line = new GameObject ("Line");
		trail = line.AddComponent<LineRenderer> ();
		line.AddComponent<LineDrawer> ().lineRender = trail;
		// The first figure's placeholder, placed as InputMouseManager.CreateNewFigure places one.
		manager.currentFigure = Object.Instantiate (Resources.Load ("prefabs/0"), managerObject.transform.position, Quaternion.identity) as GameObject;
		manager.currentFigure.transform.parent = canvas.transform;
		manager.currentFigure.transform.position = imageBase.transform.position;
		manager.currentFigure.transform.localScale = imageBase.transform.localScale;
	}

	/// <summary>
	/// Runs one typed command and the frames it takes, and tells what the screen then shows.
	/// </summary>
	public static string Do (string line) {
		// Words are split on single spaces. A missing or non-numeric argument throws, and Main
		// does not catch it.
		string[] words = line.Split (' ');
		int frames = 1;
		switch (words [0]) {
		case "start":
			if (Application.loadedLevel == 0)
				menu.GameStart ();
			break;
		case "down":
			Input.SetKey (KeyCode.Mouse0, true);
			// down presses the button and moves the mouse before the same frame, so the press is
			// seen at the new position.
			goto case "move";
		case "move":
			Input.mousePosition = new Vector3 (float.Parse (words [1]), float.Parse (words [2]), 0);
			break;
		case "up":
			Input.SetKey (KeyCode.Mouse0, false);
			break;
		case "space":
			// Space is held for one frame, where GetKeyDown is true. It is released before the
			// loop's frame, where GetKeyUp is true, so this command takes two frames.
			Input.SetKey (KeyCode.Space, true);
			Application.RunFrame ();
			Input.SetKey (KeyCode.Space, false);
			break;
		case "wait":
			// Seconds times frame rate: wait 1.5 at 50 fps runs 75 frames, each owing 0.02 of
			// scaled time, which is one FixedUpdate. wait 0 runs no frame.
			frames = (int)System.Math.Round (float.Parse (words [1]) * Application.targetFrameRate);
			break;
		case "fps":
			Application.targetFrameRate = int.Parse (words [1]);
			break;
		case "again":
			if (Application.loadedLevel == 1 && manager.LoseMenu.activeSelf)
				manager.Again ();
			break;
		default:
			return "unknown command: " + line;
		}
		for (int i = 0; i < frames; i++)
			Application.RunFrame ();
		return Show ();
	}

	/// <summary>
	/// With the camera at (0, 0, -10), a marker at (400, 300, -1) gives (400, 300, 9). Its x and y
	/// are what move or down must type to hit it. This needs the level 1 camera.
	/// </summary>
	public static Vector3 OnScreen (Transform transform) {
		return transform.position - Camera.main.transform.position;
	}

	static string Show () {
		if (Application.loadedLevel == 0)
			return "level 0: menu, Start button";
		Transform figure = manager.currentFigure.transform;
		string shown = "placeholder";
		// A figure still carrying ImageToObjectChanger is reported as the placeholder. Otherwise
		// each child marker is listed by name with its OnScreen x and y.
		if (figure.GetComponent<ImageToObjectChanger> () == null) {
			shown = "markers";
			for (int i = 0; i < figure.childCount; i++) {
				Vector3 marker = OnScreen (figure.GetChild (i));
				shown += " " + figure.GetChild (i).gameObject.name + " (" + marker.x + ", " + marker.y + ")";
			}
		}
		string lose = manager.LoseMenu.activeSelf ? ", LoseMenu: score " + manager.LoseMenu.GetComponent<WinMenuChanger> ().scoreText.text : "";
		return "level 1, timer " + manager.timer.text + ", score " + manager.score + lose + ", figure: " + shown + ", trail " + trail.positionCount;
	}
}
