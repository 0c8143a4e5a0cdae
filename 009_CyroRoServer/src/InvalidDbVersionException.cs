/*
 * Exception holding a required and an actual Version. Its message formats the
 * ExceptionResx.InvalidDbVersion resource with those two as arguments 0 and 1. getMessage is
 * static because base(...) runs before the instance exists.
 */
namespace CyroRo.Server {
	using System;

	public sealed class InvalidDbVersionException : Exception {
		public Version RequiredVersion { get; private set; }
		public Version ActualVersion { get; private set; }

		public InvalidDbVersionException(Version requiredVersion, Version actualVersion)
			: base(getMessage(requiredVersion, actualVersion))
		{
			this.RequiredVersion = requiredVersion;
			this.ActualVersion = actualVersion;
		}

		static string getMessage(Version requiredVersion, Version actualVersion)
		{
			return string.Format(ExceptionResx.InvalidDbVersion, requiredVersion, actualVersion);
		}
	}
}
