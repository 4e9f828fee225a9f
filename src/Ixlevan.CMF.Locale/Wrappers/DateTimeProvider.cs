using Ixlevan.CMF.Locale.Abstractions;
using System;

namespace Ixlevan.CMF.Locale.Wrappers
{
	/// <summary>
	/// File: DateTimeProvider.cs
	/// Purpose: Wraps static DateTime methods, allowing for better mocking in tests
	/// </summary>
	public class DateTimeProvider : IDateTime
	{
		/// <summary>
		/// Injected in place of DateTime.UtcNow so tests can control the current time.
		/// </summary>
		public DateTime UtcNow => DateTime.UtcNow;
	}
}
