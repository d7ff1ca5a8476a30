/*
 * Builds the list of update sources from service settings and provides the result type for update
 * errors. UpdateSourceBuilder first builds proxy settings from the stored proxy options and
 * credentials. A manual source, if given, is used. Otherwise the source mode decides between the
 * server list fetched online and the one custom source. Each HTTP(S) source from the server list
 * receives the RSA key loaded from an embedded resource. The builder owns that key and releases it
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Rallatro.UpdateService.Core;
using Rallatro.UpdateService.Utils;
using Rallatro.UpdateService.Xsd.Updater;
using NLog;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// IsError is true for any non-zero code. Zero means success.
	/// </summary>
	internal class UpdateEngineResult
	{
		public bool IsError
		{
			get
			{
				if (ErrorCode != 0)
				{
					return true;
				}
				return false;
			}
		}

		public UpdateEngineErrorCode ErrorCode { get; private set; }

		public string ErrorMessage { get; private set; }

		public string ErrorLink { get; private set; }

		/// <summary>
		/// Negative codes are rejected, and the message must not be null. The link is optional.
		/// </summary>
		public UpdateEngineResult(UpdateEngineErrorCode errorCode, string errorMessage)
		{
			if ((int)errorCode < 0)
			{
				throw new ArgumentException("Код ошибки задан неверно.", "errorCode");
			}
			if (errorMessage == null)
			{
				throw new ArgumentNullException("errorMessage");
			}
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		public UpdateEngineResult(UpdateEngineErrorCode errorCode, string errorMessage, string errorLink)
			: this(errorCode, errorMessage)
		{
			ErrorLink = errorLink;
		}
	}

	/// <summary>
	/// Create one builder per settings object and dispose it once the sources it produced are no
	/// longer needed, because they share its RSA provider.
	/// </summary>
	internal sealed class UpdateSourceBuilder : IDisposable
	{
		private readonly Settings _settings;

		private readonly RSACryptoServiceProvider _rsaProvider;

		private readonly RallatroSourcesList _rallatroSourceList = new RallatroSourcesList();

		private static readonly NLog.ILogger _logger = LogManager.GetCurrentClassLogger();

		public UpdateSourceBuilder(Settings settings)
		{
			_settings = settings ?? throw new ArgumentNullException("settings");
			// A missing embedded key makes construction throw UpdateException, so no builder
			// exists without a key.
			_rsaProvider = LoadLicenseVerifyProvider();
		}

		public void Dispose()
		{
			_rsaProvider.Dispose();
		}

		private static RSACryptoServiceProvider LoadLicenseVerifyProvider()
		{
			string keyXml;
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Rallatro.UpdateService.Resources.ValidateLicensePublicKey.xml"))
			{
				if (stream == null)
				{
					throw new UpdateException("Не удалось загрузить ключ для проверки лицензии.");
				}
				using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
				{
					keyXml = streamReader.ReadToEnd();
				}
			}
			RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
			provider.FromXmlString(keyXml);
			return provider;
		}

		/// <summary>
		/// A manual source takes precedence over the configured mode. In RallatroServers mode,
		/// blank or invalid entries are logged and skipped, and an empty result throws
		/// NoUpdateSourcesException. For any other mode the returned list is empty.
		/// </summary>
		public async Task<List<UpdateSource>> CreateAsync(string manualUpdateSource)
		{
			List<UpdateSource> sources = new List<UpdateSource>();
			ProxySettings proxy = CreateProxySettings();
			if (proxy != null)
			{
				_logger.Info($"Для доступа в интернет используется прокси-сервер {proxy.Host}:{proxy.Port}.");
				if (proxy.BypassOnLocal)
				{
					_logger.Info("Для локальных адресов прокси-сервер не будет использован.");
				}
			}
			if (manualUpdateSource != null)
			{
				UpdateSource updateSource;
				try
				{
					updateSource = CreateCustomSource(manualUpdateSource, proxy);
				}
				catch (Exception ex)
				{
					// Only the message is kept, so the caller sees one UpdateException type for
					// any bad manual source.
					throw new UpdateException(ex.Message);
				}
				sources.Add(updateSource);
			}
			else if (_settings.SourceMode == UpdateSourceMode.RallatroServers)
			{
				string[] sourceList = await _rallatroSourceList.GetAsync(proxy);
				if (sourceList.Length != 0)
				{
					foreach (string text in sourceList)
					{
						// Blank lines in the fetched list are skipped silently, without logging.
						if (text.Trim().Length == 0)
						{
							continue;
						}
						if (Uri.TryCreate(text, UriKind.Absolute, out Uri sourceUri))
						{
							if (IsValidUpdateSourceUri(sourceUri))
							{
								sources.Add(new UpdateSourceRallatro(sourceUri, proxy, _rsaProvider));
							}
							else
							{
								_logger.Error($"Протокол источника '{text}' не HTTP(S). Источник не будет использован при проверке обновлений.");
							}
						}
						else
						{
							_logger.Error($"Источник '{text}' задан неверно. Он не будет использован при проверке обновлений.");
						}
					}
				}
				if (sources.Count == 0)
				{
					throw new NoUpdateSourcesException("Список источников обновлений ЛЭРС не получен.\r\n\r\nПроверьте, активно ли подключение к Интернет.");
				}
			}
			else if (_settings.SourceMode == UpdateSourceMode.Custom)
			{
				// A custom source made only of whitespace counts as not set.
				if (_settings.CustomSource.Trim().Length > 0)
				{
					try
					{
						UpdateSource item = CreateCustomSource(_settings.CustomSource, proxy);
						sources.Add(item);
					}
					catch (Exception ex2)
					{
						throw new UpdateException(ex2.Message);
					}
				}
				else
				{
					throw new NoUpdateSourcesException("Пользовательский источник обновлений не задан. Проверка обновлений невозможна.");
				}
			}
			return sources;
		}

		private UpdateSource CreateCustomSource(string customSource, ProxySettings proxy)
		{
			Uri uri;
			try
			{
				uri = new Uri(customSource, UriKind.Absolute);
			}
			catch (UriFormatException ex)
			{
				throw new Exception($"Источник обновлений '{customSource}' задан неверно. {ex.Message}");
			}
			if (uri.IsFile)
			{
				return new UpdateSourceDirectory(uri.LocalPath);
			}
			if (!IsValidUpdateSourceUri(uri))
			{
				throw new Exception("Источником обновлений должна быть папка или HTTP-ресурс.");
			}
			return new UpdateSourceHttp(uri, proxy);
		}

		/// <summary>
		/// Returns null, meaning no proxy, unless proxy mode is on and a host is set. With Windows
		/// auth off and stored credentials that fail to parse, the proxy is used without
		/// credentials.
		/// </summary>
		private ProxySettings CreateProxySettings()
		{
			if (_settings.ProxyMode && !string.IsNullOrEmpty(_settings.ProxyHost))
			{
				NetworkCredential networkCredential = null;
				if (_settings.ProxyWindowsAuth)
				{
					networkCredential = CredentialCache.DefaultNetworkCredentials;
				}
				else if (CredentialsContainer.Parse(_settings.ProxyCredentials, out var login, out var password))
				{
					networkCredential = new NetworkCredential(login, password);
				}
				return new ProxySettings(_settings.ProxyHost, _settings.ProxyPort, _settings.ProxyBypassOnLocal, networkCredential);
			}
			return null;
		}

		private static bool IsValidUpdateSourceUri(Uri sourceUri)
		{
			if (sourceUri.Scheme != Uri.UriSchemeHttp)
			{
				return sourceUri.Scheme == Uri.UriSchemeHttps;
			}
			return true;
		}
	}
}
