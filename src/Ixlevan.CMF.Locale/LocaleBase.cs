using System.ComponentModel;
using Ixlevan.CMF.Locale.Abstractions;
using Ardalis.GuardClauses;

namespace Ixlevan.CMF.Locale
{
	/// <summary>
	/// File: LocaleBase.cs
	/// Purpose: Base class for all locale services
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class LocaleBase
	{
		/// <summary>
		/// Set once by the constructor and never null after it, so derived classes can log without
		/// checking.
		/// </summary>
		protected ILocaleLogger localeLogger;

		public LocaleBase(ILocaleLogger localeLogger)
            => this.localeLogger = Guard.Against.Null(localeLogger, nameof(localeLogger));
	}
}
