/// <summary>
/// One entry of a downloaded file list: the file's name, md5 text and byte size.
/// </summary>
public class MyFileInfo
{
	public string name;
	public string md5;
	public int size;

	public MyFileInfo(string name, string md5, int size)
	{
		this.name = name;
		this.md5 = md5;
		this.size = size;
	}
}
