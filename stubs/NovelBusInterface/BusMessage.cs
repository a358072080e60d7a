// Stand-in for the workstation's message bus (NovelBusInterface): a message carries its serialised
// body.
namespace NovelBusInterface
{
    public class BusMessage
    {
        public byte[] pData;
    }
}
