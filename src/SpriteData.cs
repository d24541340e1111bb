/// <summary>
/// One file taken out of a packed image archive: its name inside the archive and its bytes.
/// </summary>
public class SpriteData
{
    public string fileName;
    public byte[] fileData;

    public SpriteData(string fileName, byte[] fileData)
    {
        this.fileName = fileName;
        this.fileData = fileData;
    }
}
