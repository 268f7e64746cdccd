/*
 * Wraps user32 calls so running instances can signal each other. Three message ids are registered
 * when the class is first used. They can then be posted or sent to a window handle or broadcast,
 * and COPYDATASTRUCT carries a data block through SendMessage.
 */
using System;
using System.Runtime.InteropServices;

namespace YouTubeDownloader
{
	internal static class Win32Apis
	{
		/// <summary>
		/// When PostMessage gets this value as hWnd, it delivers the message to all top-level
		/// windows.
		/// </summary>
		public const uint HWND_BROADCAST = 65535u;

		[DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern uint RegisterWindowMessage(string lpString);

		/// <summary>
		/// Adds a message to the process message filter, or removes it, so lower-privilege
		/// processes can deliver it. The flags argument selects the action.
		/// </summary>
		[DllImport("user32", EntryPoint = "ChangeWindowMessageFilter")]
		public static extern bool ChangeWindowMessageFilter(uint msg, uint flags);

		[DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
		public static extern bool PostMessage(uint hWnd, uint Msg, uint wParam, uint lParam);

		[DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
		public static extern bool PostMessage(uint hWnd, uint Msg, uint wParam, IntPtr lParam);

		[DllImport("User32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(uint hWnd, uint Msg, uint wParam, ref Win32Apis.COPYDATASTRUCT lParam);

		[DllImport("User32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(uint hWnd, uint Msg, uint wParam, IntPtr lParam);

		/// <summary>
		/// RegisterWindowMessage returns the same id in every process for the same string, so
		/// separate instances agree on it. A failed registration yields zero.
		/// </summary>
		public static uint msgShowMe = Win32Apis.RegisterWindowMessage("GardaTecFastYtdShow");

		public static uint msgShowMeSchedule = Win32Apis.RegisterWindowMessage("GardaTecFastYtdShowSchedule");

		public static uint msgShowMeindSchedule = Win32Apis.RegisterWindowMessage("GardaTecFastYtdShowindSchedule");

		/// <summary>
		/// Matches the Win32 layout used with WM_COPYDATA, where cbData is the byte count of the
		/// block at lpData.
		/// </summary>
		public struct COPYDATASTRUCT
		{
			public uint dwData;

			public int cbData;

			public IntPtr lpData;
		}
	}
}
