/*
 * Adds size, speed and a start time to MovePosition's positions.
 */
using System;

public class MoveInfo : MovePosition
{
	public float Size;

	public float Speed;

	public DateTime StartTime;
}
