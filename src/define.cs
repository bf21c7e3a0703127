/// <summary>
/// Holds one string constant, the address of a profile page.
/// </summary>
public class define {
	public const string SYROREL_TWITTER_URL = "https://twitter.com/syrorel";
}
