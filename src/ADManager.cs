/// <summary>
/// Lazily created singleton holding the ids sent with the rewarded video.
/// </summary>
public class ADManager
{
    private static ADManager instance;

    public string Trans_uuid;//正在加载的视频的id
    public string Trans_uuid2;//正在展示的视频的id
    public string Slot_id;

    public static ADManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ADManager();
        }
        return instance;
    }

    public void SetTransUUID(string id)
    {
        Trans_uuid = id;
    }

    /// <summary>
    /// Called when the video is shown, so the reward request carries the id of the video watched
    /// even after the next one has started loading.
    /// </summary>
    public void ChangeUUID()
    {
        Trans_uuid2 = Trans_uuid;
    }

    public void SetSlotId(string id)
    {
        Slot_id = id;
    }
}
