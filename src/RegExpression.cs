using System.Text.RegularExpressions;

public static class RegExpression {

	public static bool isValidEmail(string email)
	{
		return email != null && Regex.IsMatch(email, @"^[A-Za-z0-9._%+\-]+@[A-Za-z0-9\-]+(\.[A-Za-z0-9\-]+)*\.[A-Za-z]{2,}$");
	}
}
