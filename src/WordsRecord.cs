/// <summary>
/// Holds a words string together with an integer tip count.
/// </summary>
public class WordsRecord
{
	public string Words;
	public int TipNum;
	
	public WordsRecord()
	{
	}
}
