/*
 * Mail record whose strings default to empty and whose ids default to -1, so an unset mail has no
 * null strings. attachments stays null until assigned.
 */
using System.Collections.Generic;

public class Mail
{
    public long id = -1;
    public int sender_id = -1;
    public string sender_name = string.Empty;
    public int receiver_id = -1;
    public string receiver_name = string.Empty;
    public string subject = string.Empty;
    public string content = string.Empty;
    public byte mail_type;
    public bool readed;
    public int valid_time;
    public int get_time;
    public int send_data;
    public bool has_attachment;
    public List<Reward> attachments;
    public bool full_loaded;
}
