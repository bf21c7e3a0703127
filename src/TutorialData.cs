/*
 * Shape of the tutorial JSON: numbered pages with their texts.
 */
using System.Collections.Generic;

public class TutorialData {
	public List<Param> param = new List<Param>();

	public class Param {
		public int page;
		public string text;
	}
}
