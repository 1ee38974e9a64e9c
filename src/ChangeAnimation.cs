/*
 * Shows the briefing text for the current level and drives an Animator by level. OnEnable fills a
 * ten-entry briefing table, copies the entry for GlobalInfo.MainGameInfo.currentLevel into the
 * label, and sets an Animator bool whose name comes from the level. OnDisable clears that bool
 * again. currentLevel must be between 0 and 9 while the object is enabled, because it indexes the
 * table directly.
 */
using UnityEngine;

public class ChangeAnimation : MonoBehaviour {
	
	public GameObject binocular;
	public UILabel BriefUI;
	/// <summary>
	/// Ten slots, one for each level index; the table is refilled on every enable.
	/// </summary>
	private string[] Briefings = new string[10];
	
	void OnEnable()
	{
		Briefings[0] = "A sentinel soldier is standing on a tank. Shoot him out with one bullet and escape there soon.\n If not, tank will find you and shot you. You have 15 seconds and 1 bullet.";
		Briefings[1] = "2 patrol soldiers are coming here along the way. They have AK and will shoot you anytime if you are found.\n Don’t let them run away alive. You have 40 seconds and 2 bullets.";
		Briefings[2] = "A truck is coming here. There are 3 soldiers on it. Shoot driver first to stop the car and kill the rest.\n If you don’t, truck will run away. You have 1 minute and 5 bullets.";
		Briefings[8] = "4 soldiers are protecting warehouse. One is on the watch tower and others are standing here and there.\n You have 2 minutes and 6 bullets.";
		Briefings[3] = "4 soldiers are protecting warehouse. One is on the watch tower and others are standing here and there.\n You have 2 minutes and 6 bullets.";
		Briefings[4] = "You approached near helicopter landing pad. There are 5 soldiers and 1 helicopter. \n2 of them are standing on the watch towers. Others are at the sentry house. Kill all of them with last 5 bullets and escape here in 2 minutes.";
		Briefings[5] = "As we get deeper in to the heart of the village, the samurai become more powerful.  They are very aware of their surroundings so make sure to kill them quickly. Hint: a blade may come in useful at some point.";
		Briefings[6] = "There is a trio of Samurai for you to dispose of here.  One of them seems to be asleep.  Hint: Mr Sleepy needs to go first.";
		Briefings[7] = "There’s a sneaky looking Samurai hiding somewhere around here.  He looks like a slippery adversary.  Take him out, but remember you only have one shot.  Hint: It’s all in the timing.";
		Briefings[9] = "You have nearly completed your objective.  There is one more kill; the grand master of the village is in his house.  Hopefully he will at least come to the window soon. Hint: you will only get one chance.";
		
		BriefUI.text = Briefings[(int)GlobalInfo.MainGameInfo.currentLevel];
		Animator anim = GetComponent<Animator>();
		
		// The parameter name is "IsMI" plus the one-based level clamped to 1..10, so level 0 gives
		// "IsMI1" and level 9 gives "IsMI10".
		string str = "IsMI" + Mathf.Clamp((int)GlobalInfo.MainGameInfo.currentLevel+1,1,10).ToString();
		anim.SetBool(str,true);
	}
	void OnDisable()
	{
		Animator anim = GetComponent<Animator>();
		
		// The name is rebuilt from currentLevel at disable time, so it clears the bool set in
		// OnEnable only if the level has not changed in between.
		string str = "IsMI" + Mathf.Clamp((int)GlobalInfo.MainGameInfo.currentLevel+1,1,10).ToString();
		anim.SetBool(str,false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
