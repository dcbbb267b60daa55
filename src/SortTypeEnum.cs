/*
 * Three image sort orders, each labelled by a localized description that is looked up by key in
 * the Language resources.
 */
using LaserTool.Core;
using LaserTool.Properties;

namespace LaserTool
{
	public enum SortTypeEnum
	{
		//图像按左到右相连，上到下（不跳行）
		[LocalizedDescription("SortTypeOne", typeof(Language))]
		LeftToRightTopToBottom,
		//图像按上到下相连，左到右（跳行）
		[LocalizedDescription("SortTypeTwo", typeof(Language))]
		TopToBottomLeftToRight,
		//图像自动排序
		[LocalizedDescription("SortTypeThree", typeof(Language))]
		Smart
	};

}
