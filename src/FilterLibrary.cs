using System.Text.RegularExpressions;

public static class FilterLibrary {

	static readonly Regex badWords = new Regex(@"\b(fuck\w*|shit\w*|bitch\w*|bastard\w*|asshole\w*|cunt\w*|dick|dickhead|slut\w*|whore\w*|motherfuck\w*|wanker\w*)\b", RegexOptions.IgnoreCase);

	public static bool FilterText(string text)
	{
		return text != null && badWords.IsMatch(text);
	}
}
