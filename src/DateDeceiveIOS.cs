/*
 * Registers itself as the static Instance on Awake; CurrentTimeNode returns true only when today's
 * local date, read as a yyyyMMdd integer, lies strictly between the two constants.
 */
using UnityEngine;
using System;

public class DateDeceiveIOS : MonoBehaviour {
	const int timeNode = 20160917;
	const int timeNode2 = 20160904;

	public static DateDeceiveIOS Instance;
	public DateDeceiveIOS() {}

	void Awake () {
			Instance = this;
	}

	public bool CurrentTimeNode() {

			int nowTime = int.Parse( DateTime.Now.ToString("yyyyMMdd") );

		if( nowTime < timeNode && nowTime > timeNode2 ) {
			return true;
		}

		return false;
	}
}
