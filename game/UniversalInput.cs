/*
 * Merges keyboard axes and three gamepads into one direction whose components are each -1, 0 or 1.
 */
using UnityEngine;

[System.Serializable]
public class UniversalInput : MonoBehaviour
{
	public static Vector2 validifyInput(Vector2 inputDir)
	{	
		// Each axis snaps at a strict 0.5 dead zone: (0.7, -0.3) becomes (1, 0), and exactly 0.5
		// becomes 0.
		if(inputDir.x > 0.5f)		inputDir.x = 1;
		else if(inputDir.x < -0.5f)	inputDir.x = -1;
		else						inputDir.x = 0;
		
		if(inputDir.y > 0.5f)		inputDir.y = 1;
		else if(inputDir.y < -0.5f)	inputDir.y = -1;
		else						inputDir.y = 0;
		
		return inputDir;
	}
	
	public static Vector2 getInput()
	{
		Vector2 inputD = validifyInput(new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")));
        Vector2 gamepad1 = validifyInput(new Vector2(Input.GetAxisRaw("GamePadX1"), Input.GetAxisRaw("GamePadY1")));
        Vector2 gamepad2 = validifyInput(new Vector2(Input.GetAxisRaw("GamePadX2"), Input.GetAxisRaw("GamePadY2")));
        Vector2 gamepad3 = validifyInput(new Vector2(Input.GetAxisRaw("GamePadX3"), Input.GetAxisRaw("GamePadY3")));
		Vector2 mix = new Vector2();
		
		// Per axis, the first source with a nonzero value wins, in the order keyboard, gamepad 1,
		// 2, 3. So keyboard left with gamepad 1 right gives -1, and the two axes may come from
		// different sources.
		if(mix.x == 0) if(inputD.x == 1 || inputD.x == -1) mix.x = inputD.x;
		if(mix.x == 0) if(gamepad1.x == 1 || gamepad1.x == -1) mix.x = gamepad1.x;
		if(mix.x == 0) if(gamepad2.x == 1 || gamepad2.x == -1) mix.x = gamepad2.x;
		if(mix.x == 0) if(gamepad3.x == 1 || gamepad3.x == -1) mix.x = gamepad3.x;
		
		if(mix.y == 0) if(inputD.y == 1 || inputD.y == -1) mix.y = inputD.y;
		if(mix.y == 0) if(gamepad1.y == 1 || gamepad1.y == -1) mix.y = gamepad1.y;
		if(mix.y == 0) if(gamepad2.y == 1 || gamepad2.y == -1) mix.y = gamepad2.y;
		if(mix.y == 0) if(gamepad3.y == 1 || gamepad3.y == -1) mix.y = gamepad3.y;
		
		
		return mix;
	}
	
	public virtual void Main()
	{
	}
}
