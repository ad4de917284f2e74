/*
 * Three bow states numbered from zero: empty, ready to shoot, and shot.
 */
using UnityEngine;


	public enum BowStage{
		eBowEmpty = 0,
		eBowReadyToShoot,
		eBowShooted,
	}
