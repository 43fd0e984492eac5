// Stand-in for NGUI's UILabel: a widget that holds its text and font size.
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}
