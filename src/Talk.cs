using System.Collections.Generic;

/// <summary>
/// One line of a story dialogue; "mom" and "son" speak from the left panel.
/// </summary>
public class Talk
{
	public int id;
	public string name;
	public string icon;
	public string content;
}

/// <summary>
/// The dialogue of a level: content holds indexes into TalkManager.talk. Entries 0..8 play at the
/// start of a story level, entries 9..17 before its boss.
/// </summary>
public class TalkLevel
{
	public int id;
	public string[] content;
}

public static class TalkManager
{
	public static List<Talk> talk = new List<Talk>();
	public static List<TalkLevel> talkLevel = new List<TalkLevel>();
}
