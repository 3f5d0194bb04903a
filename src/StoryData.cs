/*
 * Holds a story id, a type and a long value.
 */
using UnityEngine;

public class StoryData {

	public int id;
	public int type;
	public long data;

	public StoryData() {
	}
}
