/*
 * Lets an event handler start a task without awaiting it, while any exception the task throws
 * still reaches a handler.
 */
using System;
using System.Threading.Tasks;

namespace LaserTool
{
	public static class TaskExtensions
	{
		public static async void Await(this Task task, Action<Exception> errorHandler)
		{
			try
			{
				await task;
			}
			catch (Exception ex)
			{
				errorHandler?.Invoke(ex);
			}
		}
	}
}
