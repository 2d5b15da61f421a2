/*
 * Opens the EPUB as a zip archive with SharpZipLib and hands out entry streams by their path
 * inside it. load opens the archive through init, getInputStreamX looks entries up in the open
 * archive, and close releases it, so entry streams are read between load and close. isValidation
 * always returns true here, so the loader accepts this handler for any path.
 */
using System;
using System.IO;

namespace VelbeNia
{
	/**
	 * @ingroup EPubReader
	 */
	public class EPubContentFileHandler : EPubFileHandler
	{
		// ZipFile
		private ICSharpCode.SharpZipLib.Zip.ZipFile m_epubZipFile = null;

		public EPubContentFileHandler(String strFileLocation) : base(strFileLocation)
		{
		}

		public override bool isValidation()
		{
			return true;
		}

		public override bool load()
		{
			return this.init();
		}

		public bool init()
		{
			// Calling init again closes any archive already open before reopening, so one handler
			// can be reloaded.
			if (m_epubZipFile != null)
			{
				try
				{
					m_epubZipFile.Close();
					m_epubZipFile = null;
				}
				catch (Exception e)
				{
				}
			}

			try
			{
				// A missing file or one that is not a zip throws here and init returns false.
				m_epubZipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(m_strFileLocation);
			}
			catch (Exception e)
			{
				// A file that is not a zip leaves no archive open, and the load fails.
				if (m_epubZipFile != null)
				{
					try
					{
						m_epubZipFile.Close();
						m_epubZipFile = null;
					}
					catch (Exception e2)
					{
					}
				}
				return false;
			}
			return true;
		}

		public override System.IO.Stream getInputStreamX(string strXPath)
		{
			// An empty path gives null, a name with no matching entry gives null, and an IO error
			// while opening the entry stream is also turned into null.
			if (strXPath.Equals(""))
			{
				return null;
			}

			try
			{
				ICSharpCode.SharpZipLib.Zip.ZipEntry hEntry = m_epubZipFile.GetEntry(strXPath);
				if (hEntry == null)
				{
					return null;
				}

				return m_epubZipFile.GetInputStream(hEntry);
			}
			catch (System.IO.IOException e)
			{
			}

			return null;
		}

		/// <summary>
		/// Returns false only if closing throws; with no archive open it simply returns true.
		/// </summary>
		public override bool close()
		{
			if (m_epubZipFile != null)
			{
				try
				{
					m_epubZipFile.Close();
					m_epubZipFile = null;
				}
				catch (Exception e)
				{
					return false;
				}
			}

			return true;
		}

	}
}
