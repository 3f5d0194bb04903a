// 属性修正: 类型 + 数值
public class Attri
{
	public byte type;
	public int value;
}
