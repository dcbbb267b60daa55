/*
 * Defines a static holder of string constants, each a GUID written as lowercase, hyphenated
 * 36-character text and grouped by blank lines into related sets. Nothing here runs or holds
 * state: callers read the constants by name and pass or compare the text wherever such an ID is
 * needed. Because they are const, each value is copied into every assembly that reads it at build
 * time. A change here therefore takes effect elsewhere only after those assemblies are rebuilt.
 */
using System;
using LaserTool.Core;

namespace LaserTool.Core
{
	public static class InvokeNumber
	{
		/// <summary>
		/// Stands alone ahead of the groups. Like every other value here it must stay unique,
		/// because two names sharing one GUID could not be told apart by a caller comparing IDs.
		/// </summary>
		public const string SmartFillTool = "af052244-1121-4a82-b0d2-194106db742a";

		/// <summary>
		/// These three names are referenced exactly as spelled here, including their casing.
		/// Renaming any of them means updating every reference.
		/// </summary>
		public const string GaussianBlur = "a0f20985-2078-4629-98ed-ffc91fa4c0bd";
		public const string HueSatLigthness = "aee88264-894b-4272-8585-c2aef55ca37c";
		public const string invertColorsGuid = "072684d2-fbeb-440e-9747-875fa76a4eea";

		public const string LightCommand = "b6f2f97d-bf1b-42cd-be9b-4b90eee26481";
		public const string EditImage = "1aaa4018-7393-482f-82df-ee350929c4c3";
		public const string WeldTogether = "416c9d7d-7ca2-4947-92b7-7c4b8191ca2c";
		public const string ContainsBehaviorProperties = "cf4c1023-265d-42b0-90a2-6a1bb107246b";
		public const string AddBehavior = "15e77597-665e-48ea-86ec-fe7469c0a54a";

		/// <summary>
		/// Each spacing setting has two IDs with different values, suffixed 1 and 2. Callers choose
		/// one by its suffix, so the two are not interchangeable.
		/// </summary>
		public const string WordSpacing1 = "60c8dc98-5bb2-433c-a06b-5d89750b8a61";
		public const string WordSpacing2 = "00bb003f-0e0a-40b2-bd7d-75881b76acc8";
		public const string CharacterSpacing1 = "6d3f9944-df3f-4e0b-88e8-e0ed0cec9832";
		public const string CharacterSpacing2 = "60a533b6-4b76-4905-80e7-d9741c5fd829";
		public const string SpaceBeforeAndAfterParagraph1 = "dbdbeb02-74fc-4d4f-9866-080767ffe37b";
		public const string SpaceBeforeAndAfterParagraph2 = "8550c6a2-05d6-4564-bba5-91c79253247d";
		public const string LineSpacing1 = "2c788dca-34e3-4da6-a122-b7f7d99f88c6";
		public const string LineSpacing2 = "d19b1067-8c84-4d99-97fb-4a70620a6ad4";

		public const string ObjectManager = "23def7ee-ea74-4318-bb5a-ea13902707b7";
		public const string TaskProgress = "d73dbde8-3fb2-44e5-87a2-62bb2882f505";
		public const string SpecialEffects = "2d3df138-f1ea-4b63-8752-1d7f93792e54";
		public const string StyleProperties = "96d1367a-9974-41f0-8b9d-ae477ace85a3";
		public const string StyleList1 = "bfef2841-fb4c-40d5-ab4d-f612f4247cd1";
		public const string StyleList2 = "6b20b530-471e-494d-8ebb-63360db3dccb";
		public const string SaveAll = "2cf6bb98-f1cf-40bd-ae50-f4832715e952";
		public const string ItemData1 = "36aa2b67-e7cf-4c1f-84dc-909fa136c8c6";
		public const string ItemData2 = "1cc16e47-eb44-45a8-9fe0-2e440afbc961";

		public const string SelectProps = "8bd1d1fc-b32f-42ec-8535-82cafc41ee23";
		public const string Text = "927a2b18-0239-410b-9bb4-3befd7186abb";
		public const string Outline = "19e3af8a-827f-44e2-9394-3c2d032362a4";
		public const string Object = "76f0219d-9ca0-4021-b753-63e7bfefcd37";
		public const string CorelDRAW12 = "1f8c7f3e-77f4-4e8b-9584-b1a3662d4783";
		public const string Properties = "fb60d36a-14f9-4158-ba3c-392fd8c7e871";

		/// <summary>
		/// Rotation and the two shifts come as two sets of three, and the numeric suffix ties each
		/// set together. All six values are distinct.
		/// </summary>
		public const string AngleOfRotation1 = "2f8d08be-2be4-47a9-8d86-772801a14e32";
		public const string VerticalShift1 = "b0ca775f-223b-46c9-8013-133f5fa41c8e";
		public const string HorizontalShift1 = "1f787580-1298-4b3f-8b09-9f6f508763ca";
		public const string AngleOfRotation2 = "4ac1bf22-b86f-4ee4-b520-5420d4c468d1";
		public const string VerticalShift2 = "12c95c15-a13a-448a-8912-29230dfa25f3";
		public const string HorizontalShift2 = "6c424d40-dabd-46fd-a6fe-d74d869794f6";

		public const string FontSize = "0d3ae9f3-2e68-404e-aa6c-cf0d88d6970d";
		public const string DeleteRolloverState = "217155e9-d939-4027-ae7e-ab3b5a057daa";
		public const string DuplicatesState = "83501505-5277-4644-9f36-9ea38af2584a";
		public const string RevertToMaster = "6b1e7fc1-21e9-40b9-a910-92ad27531aac";
		public const string LockContentsToPowerClip = "6ea9b15a-040b-470c-a923-c7b21273649f";
		public const string OverprintOutline = "a86ade3d-a297-47c8-903a-324cabbb81e3";
		public const string OverprintFill = "1651a600-66b1-4b83-b8f6-5245a55a15fe";
		public const string JumpToHyperlinkInBrowser = "98a5917c-3bb5-4b0b-8144-ba457ff9ab31";
		public const string RevertToStyle = "855a3600-c851-4fa1-8ac6-4282fbb74265";
		public const string SaveStyleProperties = "76695202-30e0-4d85-a64d-5ee949a572d4";
	}
}
