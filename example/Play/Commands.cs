// The host's input: typed commands, one a line, run against the loaded scene.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Input set by a command holds only for the one Engine.Frame that Execute runs after it, since
/// Input.EndFrame clears keys, buttons and touches at that frame's end.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Numbers in commands always take a dot as decimal point, whatever the machine's culture, so
	/// "2.5" parses the same everywhere.
	/// </summary>
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	/// <summary>
	/// Callers stop when this returns null, and the log line tells the script writer which name
	/// failed.
	/// </summary>
	static GameObject Active(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) Engine.Log("[no active object named " + name + "]");
		return g;
	}

	/// <summary>
	/// Commands give world coordinates, and these become screen pixels through the main camera;
	/// with a camera at the origin, size 5 and a 1600 by 1000 screen, world (0, 0) maps to (800,
	/// 500).
	/// </summary>
	static Vector3 Screen(string x, string y) =>
		UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(float.Parse(x, Invariant), float.Parse(y, Invariant), 0));

	/// <summary>
	/// Each handler call gets a fresh event placed at the current mouse position, so the begin,
	/// drag, drop and end calls of one drag all see the same point.
	/// </summary>
	static PointerEventData Pointer() => new PointerEventData(EventSystem.current) { position = Input.mousePosition };

	/// <summary>
	/// Only active and enabled behaviours count, so a disabled handler is skipped; when several
	/// qualify, the first component wins.
	/// </summary>
	static T Handler<T>(GameObject g) where T : class =>
		g.GetComponents<Behaviour>().Where(b => b.isActiveAndEnabled).OfType<T>().FirstOrDefault();

	// Runs one command; returns false when the run should end.
	public static bool Execute(string line)
	{
		// Everything after # is ignored, so "tap Play # start" runs as "tap Play".
		int hash = line.IndexOf('#');
		string[] word = (hash >= 0 ? line.Substring(0, hash) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Runs of spaces collapse, and a blank or comment-only line does nothing and keeps the run
		// going.
		if (word.Length == 0) return true;
		switch (word[0])
		{
			case "click": Click(word[1], word[2], word.Length > 3 ? word[3] : null); break;
			// Key names ignore case, so "key escape" presses KeyCode.Escape.
			case "key": Input.PressKey(Enum.Parse<KeyCode>(word[1], true)); break;
			case "mouse": Input.mousePosition = Screen(word[1], word[2]); break;
			case "press":
				Input.mousePosition = Screen(word[1], word[2]);
				Input.SetMouseButton(true);
				// Down and up get separate frames: down in this frame, up in the frame run after
				// the switch, so GetMouseButtonDown and GetMouseButtonUp are seen in different
				// Updates.
				Engine.Frame();
				Input.SetMouseButton(false);
				break;
			case "touch":
				Vector3 touched = Screen(word[1], word[2]);
				Input.SetTouch(touched, TouchPhase.Began);
				// As with press, Began and Ended fall in two separate frames at the same point.
				Engine.Frame();
				Input.SetTouch(touched, TouchPhase.Ended);
				break;
			case "hover":
				GameObject hovered = Active(word[1]);
				// A missing or disabled handler makes hover and tap do nothing silently, while a
				// missing object is logged.
				if (hovered != null) Handler<IPointerEnterHandler>(hovered)?.OnPointerEnter(Pointer());
				break;
			case "tap":
				GameObject tapped = Active(word[1]);
				if (tapped != null) Handler<IPointerClickHandler>(tapped)?.OnPointerClick(Pointer());
				break;
			case "drag": Drag(word[1], word[2]); break;
			// The commands wait, show and prefs skip the trailing frame: wait has already run its
			// own frames, and the other two only print.
			case "wait": Engine.RunSeconds(float.Parse(word[1], Invariant)); return !Engine.QuitRequested;
			case "show": Show(); return true;
			case "prefs":
				foreach (var pref in PlayerPrefs.All()) Engine.Log(pref.Key + " = " + Convert.ToString(pref.Value, Invariant));
				return true;
			case "quit": return false;
			default: Engine.Log("[unknown command " + word[0] + "]"); return true;
		}
		Engine.Frame();
		return !Engine.QuitRequested;
	}

	// As a Button's onClick: the method on the object, or on the manager the button calls.
	static void Click(string objectName, string methodName, string argument)
	{
		GameObject target = Active(objectName);
		if (target == null) return;
		Button button = target.GetComponent<Button>();
		// Only a disabled Button blocks the click; an object without a Button can still be
		// clicked.
		if (button != null && !button.enabled)
		{
			Engine.Log("[" + objectName + " is not clickable now]");
			return;
		}
		// An argument that parses as int is passed as an int, anything else as a string, so "click
		// Shop Buy 3" calls Buy(3) and "click Shop Buy gold" calls Buy("gold").
		object[] args = argument == null ? new object[0] : int.TryParse(argument, out int number) ? new object[] { number } : new object[] { argument };
		// The named object's own behaviours come first, then every behaviour in the scene, so a
		// method on the object itself wins over a manager's method of the same name.
		var behaviours = target.GetComponents<MonoBehaviour>().Concat(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>());
		foreach (MonoBehaviour behaviour in behaviours)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
			// Methods are matched by name and parameter count only, and just the first match is
			// called.
			if (method == null || method.GetParameters().Length != args.Length) continue;
			Engine.Invoke(behaviour, method, args);
			return;
		}
		Engine.Log("[no method " + methodName + " for " + objectName + "]");
	}

	// Begin drag on the object, drop on the target, end drag: the order Unity sends them in.
	static void Drag(string objectName, string ontoName)
	{
		GameObject dragged = Active(objectName), onto = Active(ontoName);
		if (dragged == null || onto == null) return;
		IBeginDragHandler begin = Handler<IBeginDragHandler>(dragged);
		if (begin == null)
		{
			Engine.Log("[" + objectName + " cannot be dragged now]");
			return;
		}
		// The drop reaches the target even when the dragged object has no IDragHandler; a missing
		// drag, drop or end handler is skipped.
		begin.OnBeginDrag(Pointer());
		Handler<IDragHandler>(dragged)?.OnDrag(Pointer());
		Handler<IDropHandler>(onto)?.OnDrop(Pointer());
		Handler<IEndDragHandler>(dragged)?.OnEndDrag(Pointer());
	}

	// Prints each active object that shows something.
	public static void Show()
	{
		foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
		{
			string parts = "";
			Text text = g.GetComponent<Text>();
			// White text prints without its colour, and any other colour is appended, so red text
			// shows as "Score" RGBA(1.00, 0.00, 0.00, 1.00).
			if (text != null && text.text != "") parts += " \"" + text.text + "\"" + (text.color.Equals(Color.white) ? "" : " " + text.color);
			Slider slider = g.GetComponent<Slider>();
			if (slider != null) parts += " value=" + slider.value.ToString("0.00", Invariant);
			BaseEnemyHealth enemy = g.GetComponent<BaseEnemyHealth>();
			if (enemy != null) parts += " hp=" + enemy.CurrentHealth + "/" + enemy.MaxHealth;
			TowerHealth tower = g.GetComponent<TowerHealth>();
			if (tower != null) parts += " hp=" + tower.CurrentHealth + "/" + tower.MaxHealth;
			Button button = g.GetComponent<Button>();
			if (button != null) parts += button.enabled ? " clickable" : " not clickable";
			Image image = g.GetComponent<Image>();
			if (image != null) parts += " image " + image.color;
			Animator animator = g.GetComponent<Animator>();
			if (animator != null && animator.state != null) parts += " anim=" + animator.state;
			// Only objects with a 2D collider or body, or tagged MainCamera, get a position on
			// their line.
			if (g.GetComponent<Collider2D>() != null || g.GetComponent<Rigidbody2D>() != null || g.tag == "MainCamera")
				parts += " at " + g.transform.position;
			if (parts != "") Engine.Log(g.name + ":" + parts);
		}
	}
}
