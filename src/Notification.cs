/*
 * A posted message name with its key-value payload, handed as is to each observer.
 */
using System.Collections.Generic;

public class Notification
{
    public Message name;
    public Dictionary<string, object> userInfo;

    public Notification(Message name, Dictionary<string, object> userInfo)
    {
        this.name = name;
        this.userInfo = userInfo;
    }
}
