/// <summary>
/// One alert waiting in ModalAlert's queue, with the coins, hearts and bombs it gives when closed.
/// </summary>
public class Message
{
	public string title;
	public string message;
	public int prizeValue;
	public int hearts;
	public int bombs;

	public static Message Create(string message, string title, int prizeValue, int hearts, int bombs)
	{
		Message newMessage = new Message();
		newMessage.message = message;
		newMessage.title = title;
		newMessage.prizeValue = prizeValue;
		newMessage.hearts = hearts;
		newMessage.bombs = bombs;
		return newMessage;
	}
}
