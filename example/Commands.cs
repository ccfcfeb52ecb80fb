// What the player does, typed one command a line: wait SECONDS, click NAME, drag NAME AMOUNT,
// call Component.Method [value], key, show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait": Host.Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "click": Click(rest); break;
			case "drag": int cut = rest.LastIndexOf(' '); Drag(rest.Substring(0, cut), float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture)); break;
			case "call": Call(rest); break;
			case "key": Input.anyKeyDown = true; Host.Frame(); break;
			case "show": Console.WriteLine(Show()); break;
			case "": break;
			default: Console.WriteLine("Commands: wait SECONDS, click NAME, drag NAME AMOUNT, call Component.Method [value], key, show"); break;
		}
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No active object named " + name);

	// A press: a button clicks, a toggle turns on (or flips when it has no group), anything else hears the mouse.
	public static void Click(string name)
	{
		var go = Find(name);
		if (go.GetComponent<Button>() is Button b) b.onClick.Invoke();
		else if (go.GetComponent<Toggle>() is Toggle t) t.isOn = t.group ? true : !t.isOn;
		else { go.SendMessage("OnMouseDown"); go.SendMessage("OnMouseUp"); }
	}

	// On a slider, the pointer pressed and dragged to AMOUNT (0 to 1) of its width; on a thing, the mouse moved AMOUNT pixels while held.
	public static void Drag(string name, float amount)
	{
		var go = Find(name);
		var rect = go.transform as RectTransform;
		if (rect != null && go.GetComponent<IDragHandler>() != null)
		{
			var data = new PointerEventData(EventSystem.current);
			data.pointerCurrentRaycast.gameObject = go;
			data.pointerCurrentRaycast.worldPosition = rect.position + rect.rotation * new Vector3(rect.rect.xMin + amount * rect.rect.width, 0, 0);
			go.GetComponent<IPointerDownHandler>()?.OnPointerDown(data);
			go.GetComponent<IDragHandler>().OnDrag(data);
			return;
		}
		go.SendMessage("OnMouseDown");
		Input.mousePosition += new Vector3(amount, 0, 0);
		go.SendMessage("OnMouseDrag");
		go.SendMessage("OnMouseUp");
	}

	// What a scene's event wiring would call: the method of the first such component in the scene.
	public static void Call(string what)
	{
		string[] parts = what.Split(' ', 2);
		string[] names = parts[0].Split('.');
		var target = Host.Objects.SelectMany(g => g.GetComponents<Component>()).First(c => c.GetType().Name == names[0]);
		var method = target.GetType().GetMethod(names[1]);
		var args = method.GetParameters().Select(p => Convert.ChangeType(parts[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		method.Invoke(target, args);
	}

	// The active scene, then what the screen shows: every active text, and [the name] of every image shown.
	public static string Show()
	{
		var shown = Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Graphic>()).Where(g => g.enabled);
		return "Scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n" +
			string.Join("\n", shown.Select(g => g is Text t ? t.text : "[" + g.name + "]").Where(s => s != ""));
	}
}
