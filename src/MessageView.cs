/*
 * Draws one laid-out chat message at an offset with IMGUI. Hyperlinks and view blocks hold rects
 * relative to the message, and Draw adds x and y to each. Hyperlinks become invisible buttons that
 * pass clicks to ChatSystemGUI. Text, face images and voice bars are then drawn. Voice playback
 * state lives in static fields on ViewBlock, so one shared clip and progress bar serve all
 * messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageView
{
	/// <summary>
	/// -1 until a layout step sets real extents.
	/// </summary>
	public float maxHeight = -1f;

	public float maxWidth = -1f;

	public float billboard_space;

	public ChatMessage message;

	public List<ViewBlock> viewBlocks;

	public List<ChatHyperlink> hyperlinks;

	public string recv_time_info;

	public ChatMember chat_member;

	public GUIStyle style;

	public MessageView(GUIStyle style)
	{
		this.message = null;
		this.maxHeight = -1f;
		this.maxWidth = -1f;
		this.viewBlocks = new List<ViewBlock>();
		this.hyperlinks = new List<ChatHyperlink>();
		this.style = style;
	}

	/// <summary>
	/// IsClick false turns off hyperlink buttons only; voice blocks still respond to clicks.
	/// </summary>
	public void Draw(float x, float y, bool IsClick = true)
	{
		Rect rect = default(Rect);
		for (int i = 0; i < this.hyperlinks.Count; i++)
		{
			if (this.hyperlinks[i] != null)
			{
				rect.x = x + this.hyperlinks[i].rect.x;
				rect.y = y + this.hyperlinks[i].rect.y;
				rect.width = this.hyperlinks[i].rect.width;
				rect.height = this.hyperlinks[i].rect.height;
				// GUIStyle.none with empty text makes the button invisible, leaving only its hit
				// area over the link text.
				if (IsClick && GUI.Button(rect, string.Empty, GUIStyle.none))
				{
					ChatSystemGUI.HandleLinkClicked(this.hyperlinks[i]);
				}
			}
		}
		for (int j = 0; j < this.viewBlocks.Count; j++)
		{
			rect.x = x + this.viewBlocks[j].rect.x;
			rect.y = y + this.viewBlocks[j].rect.y;
			rect.width = this.viewBlocks[j].rect.width;
			rect.height = this.viewBlocks[j].rect.height;
			switch (this.viewBlocks[j].type)
			{
			case ViewBlockType.Text:
				GUI.Label(rect, this.viewBlocks[j].content, this.style);
				break;
			case ViewBlockType.Image:
				// content is the key into the face texture table.
				GUI.DrawTexture(rect, ChatSystemGUI.faceTextures[this.viewBlocks[j].content]);
				break;
			case ViewBlockType.Voice:
				Graphics.DrawGrayTexture(Utils.OffsetRect(ChatSystemGUI.voice_bar_rect, rect.x, rect.y), ChatSystemGUI.voice_bar);
				// Progress is drawn only on the block whose voice data is the one now playing.
				if (ViewBlock.playing_voice_data == this.viewBlocks[j].voice_data)
				{
					// Fraction of the clip played. For example, 1.5 s into a 3 s clip gives 0.5.
					// At 1 or more, playback is marked finished.
					float value = (Time.time - ViewBlock.play_voice_time) / ViewBlock.voice_length;
					if (value >= 1f)
					{
						ViewBlock.playing_voice_data = null;
					}
					else
					{
						// The group's width clips the full-size bar drawn inside it, so the bar
						// fills from the left by the played fraction.
						GUI.BeginGroup(new Rect(ChatSystemGUI.voice_bar_rect.x + rect.x, ChatSystemGUI.voice_bar_rect.y + rect.y, ChatSystemGUI.voice_bar_rect.width * value, ChatSystemGUI.voice_bar_rect.height));
						GUI.DrawTexture(new Rect(0f, 0f, ChatSystemGUI.voice_bar_rect.width, ChatSystemGUI.voice_bar_rect.height), ChatSystemGUI.voice_bar);
						GUI.EndGroup();
					}
				}
				GUI.DrawTexture(Utils.OffsetRect(ChatSystemGUI.voice_icon_rect, rect.x, rect.y), ChatSystemGUI.voice_icon);
				GUI.Label(Utils.OffsetRect(ChatSystemGUI.voice_bar_rect, rect.x, rect.y), this.viewBlocks[j].content, CommonText.str16middleStyles[0]);
				if (GUI.Button(Utils.OffsetRect(ChatSystemGUI.voice_view_rect, rect.x, rect.y), string.Empty, GUIStyle.none))
				{
					// Frees the previous clip before the shared field is replaced.
					if (ViewBlock.audio_clip)
					{
						UnityEngine.Object.DestroyImmediate(ViewBlock.audio_clip);
					}
					// Builds a clip from the stored sample count, channels and frequency, then
					// fills it from sample 0.
					ViewBlock.audio_clip = AudioClip.Create("voice", this.viewBlocks[j].voice_data.samples, this.viewBlocks[j].voice_data.channels, this.viewBlocks[j].voice_data.frequency, false, false);
					ViewBlock.audio_clip.SetData(this.viewBlocks[j].voice_data.data, 0);
					Control.audioManager.PlayVoice(ViewBlock.audio_clip);
					ViewBlock.playing_voice_data = this.viewBlocks[j].voice_data;
					// Start time and length feed the progress fraction on later draws.
					ViewBlock.play_voice_time = Time.time;
					ViewBlock.voice_length = ViewBlock.audio_clip.length;
				}
				break;
			}
		}
	}
}
