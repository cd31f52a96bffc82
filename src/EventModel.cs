/*
 * Plain data for one event notice: a language type, title, body text and link.
 */
using UnityEngine;

public class EventModel
{
    public int type = 0;
    public string title = string.Empty;
    public string content = string.Empty;
    public string link = string.Empty;
}
