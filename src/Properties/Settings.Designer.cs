using System;
using System.Configuration;

namespace DaldaLia.Properties
{
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings m_Value;
		private static Object m_SyncObject = new Object();

		[global::System.Diagnostics.DebuggerNonUserCode()]
		public static Settings Value
		{
			get
			{
				if (m_Value == null)
				{
					System.Threading.Monitor.Enter(m_SyncObject);
					if (m_Value == null)
					{
						try
						{
							m_Value = new Settings();
						}
						finally
						{
							System.Threading.Monitor.Exit(m_SyncObject);
						}
					}
					else
						System.Threading.Monitor.Exit(m_SyncObject);
				}
				return m_Value;
			}
		}

		public Settings()
		{
		}
	}
}
