/// <summary>
/// Plain data about another player in a social list: level, online state, profession, camp and
/// counters; name and scene_name start empty, not null.
/// </summary>
public class SocialBody {
    public int id;
    public string name = string.Empty;
    public short level;
    public bool online;
    public byte profession;
    public short vip_level;
    public int force;
    public string scene_name = string.Empty;
    public short friendliness;
    public bool already_bless;
    public short kill_count;
    public short be_kill_count;
    public byte camp;
    public SocialType social_type;
}
