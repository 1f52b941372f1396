// Stand-in for the NotificationCenter script: observers by notification name; posting calls the
// method of that name on each observer with the Notification.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	static NotificationCenter defaultCenter = new NotificationCenter();
	readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter() { return defaultCenter; }

	public void AddObserver(Component observer, string name)
	{
		if (!observers.TryGetValue(name, out List<Component> list)) observers[name] = list = new List<Component>();
		if (!list.Contains(observer)) list.Add(observer);
	}

	public void PostNotification(Component sender, string name, object data = null)
	{
		if (!observers.TryGetValue(name, out List<Component> list)) return;
		Notification notification = new Notification(sender, name, data);
		foreach (Component observer in list.ToArray())
		{
			if (observer == null) list.Remove(observer);
			else Engine.Call(observer, name, notification);
		}
	}
}

public class Notification
{
	public Component sender;
	public string name;
	public object data;

	public Notification(Component sender, string name, object data)
	{
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
