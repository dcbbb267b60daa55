/*
 * Holds the axis position, progress and current row number shared while spreadsheet rows are
 * copied. The first two setters each take their own lock, while all getters and the row-number
 * setter read or write the field directly.
 */
namespace LaserTool
{
	//"Copy Sign" section,
	//Corel Dialogs independent helper,
	//Core class.
	public  class CopySignCore
	{
		public readonly object verticalAxisLockObject = new();
		public readonly object progressLockObject = new();

		private double verticalAxisPosition;
		private double progress;
		private int currentRowNumber;

		public double VerticalAxisPosition
		{
            get
            {
				return verticalAxisPosition;
			}
			set
			{
				lock (verticalAxisLockObject) //If the Excel list file is large, then this property will be accessed concurrently.
				{
					verticalAxisPosition = value;
				}
			}
		}

		public double ProgressValue
		{
            get
            {
				return progress;
			}
			set
			{
				lock (progressLockObject)
				{
					progress = value;
				}
			}
		}

		public int CurrentRowNumber
		{
			get
			{
				return currentRowNumber;
			}

			set
			{
				currentRowNumber = value;
			}
		}
	}
}
