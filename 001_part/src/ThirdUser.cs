/*
 * Holds a third-party user profile built from a parsed dictionary, and formats it as one field per
 * line for display or logging.
 */
using System.Collections.Generic;
using System.Text;

public class ThirdUser
{
	public string id;
	public string name;
	public string gender;
	public string locale;
	public string avatar;
	public int score;
	public static ThirdUser Parse(Dictionary<string,object> data)
	{
		// A null dictionary yields null; any missing text key becomes an empty string.
		if(null == data) return null;
		ThirdUser user = new ThirdUser();
		user.id = data.ContainsKey("id") ? data["id"].ToString() : "";
		user.name = data.ContainsKey("name") ? data["name"].ToString() : "";
		user.gender = data.ContainsKey("gender") ? data["gender"].ToString() : "";
		user.locale = data.ContainsKey("locale") ? data["locale"].ToString() : "";
        // A missing or non-numeric score leaves 0, e.g. "abc" gives 0.
        int.TryParse(data.ContainsKey("score") ? data["score"].ToString() : "0", out user.score);
		// The avatar is read from the "icon" key, not "avatar".
		user.avatar = data.ContainsKey("icon") ? data["icon"].ToString() : "";
		return user;
	}

	public string ToString()
	{
		StringBuilder builder = new StringBuilder();
		builder.AppendLine("id=" + this.id);
		builder.AppendLine("name=" + this.name);
		builder.AppendLine("gender=" + this.gender);
		builder.AppendLine("locale=" + this.locale);
		builder.AppendLine("score=" + this.score);
		builder.AppendLine("avatar=" + this.avatar);
		return builder.ToString();
	}
}
