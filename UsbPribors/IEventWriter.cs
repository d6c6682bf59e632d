/*
 * Declares one method that takes a row of integer identifiers plus a message text and returns an
 * integer.
 */
namespace UsbPribors
{
    public interface IEventWriter
    {
        int WriteRawEvent(int enterpriceID, int objectID, int deviceID, int blockID, int partID,
            int stubID, int eventTypeCode, int personaID, int keyID, int channelID, int objectChannelID, int subdivisionID,
                    int identifierID, string message);
    }
}
