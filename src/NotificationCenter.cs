using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Observers by message; a posted notification waits in a queue until its delay has passed and
/// is delivered from Update.
/// </summary>
public class NotificationCenter : SceneSingleton<NotificationCenter>
{
    Dictionary<Message, List<Action<Notification>>> _observers = new Dictionary<Message, List<Action<Notification>>>();
    List<KeyValuePair<float, Notification>> _pending = new List<KeyValuePair<float, Notification>>();

    public void AddObserver(Action<Notification> observer, Message name)
    {
        List<Action<Notification>> list;
        if (!_observers.TryGetValue(name, out list))
        {
            list = new List<Action<Notification>>();
            _observers[name] = list;
        }
        list.Add(observer);
    }

    /// <summary>
    /// Removes every registration of the observer, under any message.
    /// </summary>
    public void RemoveObserver(Action<Notification> observer)
    {
        foreach (List<Action<Notification>> list in _observers.Values)
        {
            list.RemoveAll(o => o == observer);
        }
    }

    public void PostNotification(Message name, Dictionary<string, object> userInfo, float delay)
    {
        _pending.Add(new KeyValuePair<float, Notification>(Time.time + delay, new Notification(name, userInfo)));
    }

    void Update()
    {
        // Due notifications go out in posting order; observers may add, remove or post meanwhile.
        for (int i = 0; i < _pending.Count;)
        {
            if (_pending[i].Key > Time.time)
            {
                i++;
                continue;
            }
            Notification notification = _pending[i].Value;
            _pending.RemoveAt(i);

            List<Action<Notification>> list;
            if (_observers.TryGetValue(notification.name, out list))
            {
                foreach (Action<Notification> observer in list.ToArray())
                {
                    observer(notification);
                }
            }
        }
    }
}
