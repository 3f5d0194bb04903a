/// <summary>
/// One GM entry: id, name, description, format, func and param strings.
/// </summary>
public class GMItem
{
	public int id;

	public string name;

	public string name_desc;

	public string format;

	public string func;

	public string param;
}
