/// <summary>
/// Lazily created single instance of the eCPM tier logic with its type fixed to instl, so its
/// counters and config are instl's.
/// </summary>
public class InterAdEcpmGroupMgr : EcpmGroupBase
{
    static InterAdEcpmGroupMgr instance;

    public static InterAdEcpmGroupMgr getInstance()
    {
        if (instance == null)
        {
            instance = new InterAdEcpmGroupMgr();
        }
        return instance;
    }


    protected override string getAdType()
    {
        return EnumClass.AdType.instl.ToString();
    }
}
