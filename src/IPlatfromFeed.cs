/// <summary>
/// What every ad loader tells about itself.
/// </summary>
public interface IPlatfromFeed
{
    bool AdvPlaIsReady();

    EnumClass.AdvPlatfrom GetAdvPlatfrom();
}
