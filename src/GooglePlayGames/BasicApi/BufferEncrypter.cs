/*
 * Signature for a callback taking an encrypt flag and a byte buffer.
 */
namespace GooglePlayGames.BasicApi {
	public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
