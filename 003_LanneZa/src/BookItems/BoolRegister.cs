/*
 * Registers books into the library kept by a Manager. It creates saved placeholder records for
 * purchases whose files have not arrived yet, both single books and groups. It later fills such a
 * record when its EPUB or PDF is downloaded, and it also imports local EPUB files directly. The
 * EPUB paths follow one sequence: load the file with EPubFileLoader and read its BookInfo, pick an
 * ident key, build the table of contents from the spine or the chapter tree, unzip into the item's
 * root folder, extract images for image books, then save toc, info and data. The key is recorded
 * with the manager only as the last step, so every early null return leaves nothing recorded,
 * though a partly filled item may remain.
 */
using System;
using System.Collections.Generic;

namespace LanneZa.BookItems
{
    /// <summary>
    /// The class declares only static methods and holds no fields; all state moves through the Book
    /// objects and the Manager passed in.
    /// </summary>
    public class BoolRegister
    {
        #region regItem
        /// <summary>
        /// Creates a single-book record for a purchase whose file is not present yet. The record is
        /// saved at once, with the configured DRM version (the download sets the real one, so the
        /// rights check runs until then) and empty identifier, ISBN, description and date.
        /// </summary>
        public static Book regItemByMivaLia_V3(LanneZa.Mgmt.Manager manager,
            string strMgmtKey, string strMivaLiaKey,
            string strTitle, string strAuthor, string strCompany,
            string strMbrLibSq, string strBuyDate, string strEndDate, string strCategoryKey,
            string strAdult, string strCoverFilePath, string strThumbFilePath,
            string strFileType)
        {
            // The leading "2" is passed through unchanged, as in every placeholder constructor in
            // this class.
            Book book = new Book("2", strMgmtKey, strMivaLiaKey, strCategoryKey);
            // The record starts with no content; regItemByMivaLia_EPUB or regItemByMivaLia_PDF
            // switches this on only after its unzip or copy succeeds.
            book.setExistContent(false);
            // The ident key stays empty and only the MivaLia key is set; the EPUB import later
            // calls setIdentKey again and keeps this same MivaLia key.
            book.setIdentKey("", strMivaLiaKey);
            book.setAbsoluteFilePath("");

            book.setDRM(LanneZa.Mgmt.ConfigValue.m_defDrmVer);
            // Content type and file type both take strFileType here; the EPUB import later
            // replaces the content type with the type read from the book.
            book.setContentType(strFileType);
            book.setFileType(strFileType);

            book.setTitle(strTitle);
            book.setAuthor(strAuthor);
            book.setCompany(strCompany);

            // These fields are assigned directly instead of through setters, and before
            // saveBookInfo, so they are already on the object when it is saved.
            book.m_strMbrLibSq = strMbrLibSq;
            book.m_strAdult = strAdult;
            book.m_strBuyDate = strBuyDate;
            book.m_strEndDate = strEndDate;

            book.setIdentifier("");
            book.setIsbn("");
            book.setDescription("");
            book.setPubDate("");

            // A single timestamp feeds both registration time and recent time, so a new record
            // starts with the two equal.
            string strRegTime = LanneZa.Mgmt.Utility.getDatatime();
            book.setRegTime(strRegTime);
            book.setRecentTime(strRegTime);

            book.saveBookInfo(manager);

            return book;
        }

        /// <summary>
        /// Creates and saves a placeholder for a group product as a BookItemGroup, which this
        /// method returns as a Book. The record carries the book count and buy code but no library
        /// sequence, end date or file type, and its DRM value is fixed at "0".
        /// </summary>
        public static Book regItemByMivaLia(LanneZa.Mgmt.Manager manager,
            string strGrpProdSq, string strTitle, string strAuthor, string strCompany,
            string strBookCount, string strBuyCode, string strCategoryKey, string strAdult, string strBuyDate,
            string strCoverFilePath, string strThumbFilePath)
        {
            BookItemGroup book = new BookItemGroup("2", strGrpProdSq, strBookCount, strBuyCode, strCategoryKey);
            book.setExistContent(false);
            // The group product sequence takes the place where single-book records put the MivaLia
            // key.
            book.setIdentKey("", strGrpProdSq);
            book.setAbsoluteFilePath("");

            // The group DRM is the constant "0", not the configured default that single-book
            // placeholders use.
            book.setDRM("0");

            book.setTitle(strTitle);
            book.setAuthor(strAuthor);
            book.setCompany(strCompany);

            book.m_strAdult = strAdult;
            book.m_strBuyDate = strBuyDate;

            string strRegTime = LanneZa.Mgmt.Utility.getDatatime();
            book.setRegTime(strRegTime);
            book.setRecentTime(strRegTime);

            book.saveBookInfo(manager);

            return book;
        }

        /// <summary>
        /// Same as the group regItemByMivaLia above, except that it also records strFileType as the
        /// file type; the content type is not set.
        /// </summary>
        public static Book regItemByMivaLia_V3(LanneZa.Mgmt.Manager manager,
            string strGrpProdSq, string strTitle, string strAuthor, string strCompany,
            string strBookCount, string strBuyCode, string strCategoryKey, string strAdult, string strBuyDate,
            string strCoverFilePath, string strThumbFilePath,
            string strFileType)
        {
            BookItemGroup book = new BookItemGroup("2", strGrpProdSq, strBookCount, strBuyCode, strCategoryKey);
            book.setExistContent(false);
            book.setIdentKey("", strGrpProdSq);
            book.setAbsoluteFilePath("");

            book.setDRM("0");
            book.setFileType(strFileType);

            book.setTitle(strTitle);
            book.setAuthor(strAuthor);
            book.setCompany(strCompany);

            book.m_strAdult = strAdult;
            book.m_strBuyDate = strBuyDate;

            string strRegTime = LanneZa.Mgmt.Utility.getDatatime();
            book.setRegTime(strRegTime);
            book.setRecentTime(strRegTime);

            book.saveBookInfo(manager);

            return book;
        }

        /// <summary>
        /// Like the single-book regItemByMivaLia_V3, this one takes its DRM value from
        /// configuration; the group records take "0".
        /// </summary>
        public static Book regItemByMivaLia(LanneZa.Mgmt.Manager manager,
            string strMgmtKey, string strMivaLiaKey,
            string strTitle,
            string strMbrLibSq, string strBuyDate, string strEndDate, string strCategoryKey,
            string strFileType)
        {
            // It sets fewer fields than the single-book regItemByMivaLia_V3: the author, company
            // and adult flag keep whatever the Book constructor gave them.
            Book book = new Book("2", strMgmtKey, strMivaLiaKey, strCategoryKey);
            book.setExistContent(false);
            book.setIdentKey("", strMivaLiaKey);
            book.setAbsoluteFilePath("");

            book.setDRM(LanneZa.Mgmt.ConfigValue.m_defDrmVer);
            // Only the file type is set here; the content type is left for the EPUB import to fill
            // from the book.
            book.setFileType(strFileType);

            book.setTitle(strTitle);

            book.m_strMbrLibSq = strMbrLibSq;
            book.m_strBuyDate = strBuyDate;
            book.m_strEndDate = strEndDate;

            book.setIdentifier("");
            book.setIsbn("");
            book.setDescription("");
            book.setPubDate("");

            string strRegTime = LanneZa.Mgmt.Utility.getDatatime();
            book.setRegTime(strRegTime);
            book.setRecentTime(strRegTime);

            book.saveBookInfo(manager);

            return book;
        }

        /// <summary>
        /// Fills an existing record from a downloaded EPUB: metadata, table of contents, unpacked
        /// content, cover and thumbnail. It keeps the item's current MivaLia key and does no
        /// duplicate check. It returns null when loading, the spine or unzipping fails, leaving
        /// newItem partly updated and no key recorded.
        /// </summary>
        public static Book regItemByMivaLia_EPUB(Book newItem,
            LanneZa.Mgmt.Manager manager,
            string strAbsoluteFilePath)
        {
            // The loader and BookInfo are local; only what is copied into newItem outlives the
            // call.
            VelbeNia.BookInfo book = null;
            VelbeNia.EPubFileLoader loader = null;
            string strIdentKey = "";
            
            loader = new VelbeNia.EPubFileLoader();
            // A load failure returns before newItem is touched at all.
            if (!loader.loadEPub(strAbsoluteFilePath))
            {
                return null;
            }

            book = new VelbeNia.BookInfo();
            loader.getBookInfo(book);
            strIdentKey = book.m_strIdent.Trim();
            // The MivaLia key is read back from the placeholder, so the record keeps the key it
            // was created with.
            string strMivaLiaKey = newItem.m_strMivaLiaKey;

            // The item stores the trimmed ident before the fallback below is applied. With an
            // ident of "0000" and a valid UUID, the item's key stays "0000", while the UUID is the
            // key recorded with manager.addIdentKey at the end.
            newItem.setIdentKey(strIdentKey, strMivaLiaKey);

            // The fallback runs from ident to UUID to ISBN to file path. The ISBN is only tested
            // for being empty and not with isValidateKey, so an ISBN of "000" is accepted as the
            // key.
            if (!isValidateKey(strIdentKey))
            {
                strIdentKey = book.m_strIdentUUID.Trim();
                if (!isValidateKey(strIdentKey))
                {
                    strIdentKey = book.m_strIdentISBN.Trim();
                    if (strIdentKey.Equals(""))
                    {
                        strIdentKey = strAbsoluteFilePath;
                    }
                }
            }

            //메타 데이터 긁어 오기
            newItem.setContentType(book.m_strType);
            // The read direction and the fields below come straight from BookInfo and overwrite
            // the placeholder's title, author and company.
            newItem.setReadDirection(book.m_strReadDirection);
            newItem.setTitle(book.m_strTitle);
            newItem.setAuthor(book.m_strCreator);
            newItem.setCompany(book.m_strPublisher);
            newItem.setIdentifier(book.m_strIdent.Trim());
            newItem.setIsbn(book.m_strIdentISBN.Trim());
            newItem.setDescription(book.m_strDescription);
            newItem.setPubDate(book.m_strDate);
            // The registration time is reset to now; the recent time set when the placeholder was
            // created is left as it was.
            newItem.setRegTime(LanneZa.Mgmt.Utility.getDatatime());
            // The same version string that is stored here also chooses the TOC branch below.
            newItem.m_strEPubVer = book.m_strVer;
            // This sets the EPUB toc file path only when the version string is "3".
            setNavPath(newItem, loader, book);

            //toc긁어오기
            String strVPath = loader.getVirtualPath();
            // When the chapter tree is null, only the spine is used to build the TOC.
            VelbeNia.EBookChapter chapter = loader.getBookChapter();
            if (chapter != null)
            {
                // For version "3", the TOC comes from the spine even when a chapter tree exists.
                // Each item of media type application/xhtml+xml becomes a level-1 entry with an
                // empty title and the path virtual path plus href; other media types are skipped.
                if (book.m_strVer.Equals("3"))
                {
                    List<VelbeNia.BookItem> lstBook = new List<VelbeNia.BookItem>();
                    // A failed or empty spine returns null. TOC entries and metadata already set
                    // on newItem stay there, but nothing has been saved or recorded yet.
                    bool bSpine = loader.getSpine(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItem book2 in lstBook)
                    {
                        if (book2.strMediaType.Equals("application/xhtml+xml"))
                        {
                            newItem.addBookToc(1, book2.strId, strVPath + book2.strHref, "");
                        }
                    }
                }
                else
                {
                    // For other versions, the chapter tree is walked only three levels deep: top
                    // chapters, their children and their grandchildren. Entries below that are not
                    // added. The depth written to each entry comes from getDepth, not from the
                    // loop level.
                    List<VelbeNia.EBookChapter> lstChild = chapter.getChildList();
                    if (lstChild.Count != 0)
                    {
                        foreach (VelbeNia.EBookChapter c in lstChild)
                        {
                            newItem.addBookTocNcx(c.getDepth(), c.getId(), strVPath + c.getSrc(), c.getTitle());
                            if (c.isHasChild())
                            {
                                //1
                                List<VelbeNia.EBookChapter> lstChild2 = c.getChildList();
                                foreach (VelbeNia.EBookChapter c2 in lstChild2)
                                {
                                    newItem.addBookTocNcx(c2.getDepth(), c2.getId(), strVPath + c2.getSrc(), c2.getTitle());
                                    if (c2.isHasChild())
                                    {
                                        //2
                                        List<VelbeNia.EBookChapter> lstChild3 = c2.getChildList();
                                        foreach (VelbeNia.EBookChapter c3 in lstChild3)
                                        {
                                            newItem.addBookTocNcx(c3.getDepth(), c3.getId(), strVPath + c3.getSrc(), c3.getTitle());
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // After the chapter entries, each spine item is also added through addBookToc,
                    // using its ZIP file path with no virtual path prefix.
                    List<VelbeNia.BookItemEx> lstBook = new List<VelbeNia.BookItemEx>();
                    bool bSpine = loader.getSpineEx(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }
                    foreach (VelbeNia.BookItemEx book1 in lstBook)
                    {
                        newItem.addBookToc(1, book1.m_strId, book1.m_strZIPFilePath, "");
                    }
                }
            }
            else
            {
                // Without a chapter tree, the spine handling is the same as in the branch above,
                // minus the chapter entries.
                if (book.m_strVer.Equals("3"))
                {
                    List<VelbeNia.BookItem> lstBook = new List<VelbeNia.BookItem>();
                    bool bSpine = loader.getSpine(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItem book2 in lstBook)
                    {
                        if (book2.strMediaType.Equals("application/xhtml+xml"))
                        {
                            newItem.addBookToc(1, book2.strId, strVPath + book2.strHref, "");
                        }
                    }
                }
                else
                {
                    List<VelbeNia.BookItemEx> lstBook = new List<VelbeNia.BookItemEx>();
                    bool bSpine = loader.getSpineEx(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItemEx book1 in lstBook)
                    {
                        newItem.addBookToc(1, book1.m_strId, book1.m_strZIPFilePath, "");
                    }
                }
            }

            // The loader is closed before the same file is unzipped below, and any exception from
            // close is swallowed.
            try
            {
                loader.close();
            } catch(System.Exception) {}

            //책 파일의 압축(ZIP)을 푼다.
            try
            {
                // Content is unpacked into the item's default root path. This call passes true as
                // the last argument, where the local imports pass false.
                string strExtractPath = newItem.getDefRootPath();

                //unzip처리
                LanneZa.RegBook.RegBookItemHelper.unzipFolder(  strAbsoluteFilePath, strExtractPath, "", true);

                // Content is flagged present only after unzipFolder returns. If it throws, the
                // flag is set back to false and null is returned before any save or key recording.
                newItem.setExistContent(true);
            } catch(System.Exception) {
                newItem.setExistContent(false);

                return null;
            }

            //콘텐츠 Cover 이미지 복사한다.
            bool bCover = false;
            // An empty cover path means no cover, and so no thumbnail either.
            if (!book.m_strCoverPath.Equals(""))
            {
                // The cover is looked for in the unpacked content: item root, then the loader's
                // virtual path, then the book's cover path.
                string strTemp = newItem.m_strRootPath + loader.getVirtualPath() + book.m_strCoverPath;
                // If the combined path resolves outside the item root, for example through a cover
                // path of "../../x.jpg", the cover is skipped.
                if (!isInsideFolder(newItem.m_strRootPath, strTemp))
                {
                    bCover = false;
                }
                else if (newItem.isDRM())
                {
                    // A protected cover is decrypted in memory with a key derived from the item's
                    // DRM value, the MivaLia id, the item's ident key and the device id. The image
                    // is then re-saved to the cover path. Any failure, including bytes that do not
                    // decode as an image, only leaves the book without a cover.
                    try
                    {
                        string strKeyID = "";
                        string strMivaLiaID = LanneZa.Mgmt.Manager.getInstance().MivaliaId;

                        string strContentsKey = newItem.getDRM();
                        UData9Lib.Data9.getRightsKey(out strKeyID, strContentsKey, strMivaLiaID, newItem.m_strIdentKey, manager.mDeviceID);
                        byte[] byteLicense = null;
                        UData9Lib.Data9.decryptFileToByte(out byteLicense, strTemp, strKeyID);
                        System.IO.MemoryStream ms = new System.IO.MemoryStream(byteLicense);
                        System.Drawing.Image image = System.Drawing.Image.FromStream(ms);
                        image.Save(newItem.getCoverPath());

                        byteLicense = null;

                        bCover = true;
                    }
                    catch(System.Exception)
                    {
                        bCover = false;
                    }
                }
                else
                {
                    // Unprotected covers are copied, overwriting any existing file. Unlike the DRM
                    // branch, this copy is not inside a try, so an IO exception leaves this
                    // method.
                    System.IO.FileInfo f = new System.IO.FileInfo(strTemp);
                    f.CopyTo(newItem.getCoverPath(), true);
                    bCover = true;
                }
            }

            //썸네일을 저장
            if (bCover)
            {
                try
                {
                    LanneZa.Mgmt.Utility.saveThumbImage(newItem.getCoverPath(),
                        newItem.getThumbPath(),
                        LanneZa.Mgmt.ConfigValue.ThumImgWidth,
                        LanneZa.Mgmt.ConfigValue.ThumImgHeight);
                }
                catch (System.Exception)
                {
                }
            }

            //콘텐츠 추출 하기
            if (newItem != null)
            {
                // Only image-book content types have their images extracted; the DRM variant also
                // needs the manager.
                if (newItem.isContentType_ImgBook())
                {
                    if (newItem.isDRM())
                    {
                        newItem.extractResDrmImg(manager);
                    }
                    else
                    {
                        newItem.extractResImg();
                    }
                }

                // The toc is saved first, then the info through the manager; changeBookData runs
                // before saveBookData so the saved data includes that change.
                newItem.saveBookToc();
                newItem.saveBookInfo(manager);
                newItem.changeBookData(true, -1, "", -1, -1, -1);
                newItem.saveBookData();
            }

            //키를 보관
            manager.addIdentKey(strIdentKey);

            return newItem;
        }

        /// <summary>
        /// Imports a PDF for an existing record. Metadata comes from strBookInfo, and the file is
        /// copied into the item's root folder. The key recorded at the end is the MivaLia key, not
        /// an ident key.
        /// </summary>
        public static Book regItemByMivaLia_PDF(Book newItem,
            LanneZa.Mgmt.Manager manager,
            string strAbsoluteFilePath,
            string strBookInfo)
        {
            // The parser fills newItem's fields from the strBookInfo text; no metadata is read
            // from the PDF itself.
            LanneZa.UI.BookInfoParse infoParser = new LanneZa.UI.BookInfoParse();
            infoParser.parse(newItem, strBookInfo);

            // The key is read after parsing, so both the copied file's name and the key recorded
            // at the end follow any value the parser set.
            string strMivaLiaKey = newItem.getMivaLiaKey();

            //pdf파일을 복사 한다.
            try
            {
                // The copy is named after the MivaLia key and overwrites an existing file of that
                // name. A failed copy marks the item as having no content and returns null without
                // recording the key.
                string strNewPath = newItem.getDefRootPath() + strMivaLiaKey + ".pdf";
                System.IO.File.Copy(strAbsoluteFilePath, strNewPath, true);

                newItem.setExistContent(true);
            }
            catch (System.Exception)
            {
                newItem.setExistContent(false);

                return null;
            }

            //콘텐츠 추출 하기
            if (newItem != null)
            {
                // Image extraction runs only if the parsed content type is an image-book type.
                if (newItem.isContentType_ImgBook())
                {
                    if (newItem.isDRM())
                    {
                        newItem.extractResDrmImg(manager);
                    }
                    else
                    {
                        newItem.extractResImg();
                    }
                }

                // This uses the same save order as the EPUB import: toc, info, data change, then
                // data.
                newItem.saveBookToc();
                newItem.saveBookInfo(manager);
                newItem.changeBookData(true, -1, "", -1, -1, -1);
                newItem.saveBookData();
            }

            //키를 보관
            manager.addMivaLiaKey(strMivaLiaKey);

            return newItem;
        }
        #endregion

        /// <summary>
        /// Sets the EPUB toc file path only for version "3" books, as virtual path plus toc path;
        /// other versions are left unchanged. regItem, regItemByOneFileEPub and
        /// regItemByMivaLia_EPUB call it, but regItemByOneFileEPub2 does not.
        /// </summary>
        private static void setNavPath(Book newItem, VelbeNia.EPubFileLoader loader, VelbeNia.BookInfo book)
        {
            if (book.m_strVer.Equals("3"))
            {
                newItem.setEPubTocFilePath(loader.getVirtualPath() + book.m_strTocPath);
            }
        }

        /// <summary>
        /// Tells whether strPath resolves to a location under strBaseFolder, after both are turned
        /// into full paths.
        /// </summary>
        private static bool isInsideFolder(string strBaseFolder, string strPath)
        {
            try
            {
                // A null or empty base folder resolves to the current directory.
                string strFullBase = System.IO.Path.GetFullPath(string.IsNullOrEmpty(strBaseFolder) ? "." : strBaseFolder);
                // The trailing separator keeps a base such as "C:\books" from matching
                // "C:\books2\a.jpg".
                if (!strFullBase.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    strFullBase += System.IO.Path.DirectorySeparatorChar;
                }
                string strFullPath = System.IO.Path.GetFullPath(strPath);
                // The prefix test ignores case, so paths that differ only by letter case count as
                // inside.
                return strFullPath.StartsWith(strFullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (System.Exception)
            {
                // Any exception from path resolution, such as illegal characters, counts as
                // outside.
                return false;
            }
        }

        /// <summary>
        /// Returns false when the key holds nothing but zeros and dashes. An all-zero UUID
        /// "00000000-0000-0000-0000-000000000000" becomes "" and fails, while "978-0" becomes "978"
        /// and passes. An empty string also fails, and a null key throws.
        /// </summary>
        public static bool isValidateKey(string strIdentKey)
        {
            string strTemp = strIdentKey;

            strTemp = strTemp.Replace("0", "");
            strTemp = strTemp.Replace("-", "");
            if (strTemp.Equals(""))
            {
                return false;
            }

            return true;
        }

        #region regItemByOneFileEPub
        /// <summary>
        /// This is the duplicate check the three local imports run before they create an item;
        /// regItemByMivaLia_EPUB does not call it.
        /// </summary>
        public static bool _isHasIdentKey(LanneZa.Mgmt.Manager manager, string strIdentKey)
        {
            if (manager.isHasIdentKeyB(strIdentKey))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Imports a local EPUB under a given MivaLia key. Null means the file could not be loaded,
        /// the book is already in the library, or its spine is empty or unreadable.
        /// </summary>
        public static Book regItem(string strMivaLiaKey,
            LanneZa.Mgmt.Manager manager, 
            string strAbsoluteFilePath, int nCoverWidth, int nCoverHeight)
        {
            Book newItem = null;
            VelbeNia.BookInfo book = null;
            VelbeNia.EPubFileLoader loader = null;
            string strIdentKey = "";

            loader = new VelbeNia.EPubFileLoader();
            if (!loader.loadEPub(strAbsoluteFilePath))
            {
                return null;
            }

            book = new VelbeNia.BookInfo();
            // Here a failed getBookInfo also returns null, before any item exists.
            if (!loader.getBookInfo(book))
            {
                return null;
            }
            strIdentKey = book.m_strIdent.Trim();

            if (!isValidateKey(strIdentKey))
            {
                strIdentKey = book.m_strIdentUUID.Trim();
                if (!isValidateKey(strIdentKey))
                {
                    strIdentKey = book.m_strIdentISBN.Trim();
                    if (strIdentKey.Equals(""))
                    {
                        strIdentKey = strAbsoluteFilePath;
                    }
                }
            }

            // The duplicate check comes before any item or file is created, so a known book writes
            // nothing.
            if (_isHasIdentKey(manager, strIdentKey))
            {
                return null;
            }

            // The factory chooses the item class from the EPUB version string.
            newItem = BookItemFactory.createEPub(book.m_strVer);
            setNavPath(newItem, loader, book);

            newItem.setExistContent(true);

            newItem.setIdentKey(strIdentKey, strMivaLiaKey);
            // The source path is kept on the item, unlike the placeholders, which store "".
            newItem.setAbsoluteFilePath(strAbsoluteFilePath);

            if (!book.m_strCoverPath.Equals(""))
            {
                // The cover is written from inside the archive only when the book names one.
                loader.saveCoverImage(book.m_strCoverPath, newItem.getCoverPath());
            }

            string strCoverPath = "";
            // The thumbnail source prefers the cover thumbnail over the cover. If both are empty,
            // "" is passed to saveThumbImage, and any exception it throws is swallowed.
            if (book.m_strCoverThumnailPath.Equals(""))
            {
                strCoverPath = book.m_strCoverPath;
            }
            else
            {
                strCoverPath = book.m_strCoverThumnailPath;
            }
            try
            {
                // The thumbnail size comes from the caller, not from configuration as in the
                // download path.
                loader.saveThumbImage(strCoverPath, newItem.getThumbPath(), nCoverWidth, nCoverHeight);
            }
            catch (System.Exception)
            {
            }

            newItem.setDRM("0");    //데이터 파일 복호화완료 여부
            newItem.setContentType(book.m_strType);

            newItem.setReadDirection(book.m_strReadDirection);

            newItem.setTitle(book.m_strTitle);
            newItem.setAuthor(book.m_strCreator);
            newItem.setCompany(book.m_strPublisher);
            newItem.setIdentifier(book.m_strIdent.Trim());
            newItem.setIsbn(book.m_strIdentISBN.Trim());
            newItem.setDescription(book.m_strDescription);
            newItem.setPubDate(book.m_strDate);

            // Only regItem sets a buy date among the local imports. It is the import time, reused
            // as the registration time.
            newItem.m_strBuyDate = LanneZa.Mgmt.Utility.getDatatime();
            newItem.setRegTime(newItem.m_strBuyDate);

            // The TOC is built the same way as in regItemByMivaLia_EPUB, including the three-level
            // limit on the chapter tree and the null return on an empty spine.
            String strVPath = loader.getVirtualPath();
            VelbeNia.EBookChapter chapter = loader.getBookChapter();
            if (chapter != null)
            {
                if (book.m_strVer.Equals("3"))
                {
                    List<VelbeNia.BookItem> lstBook = new List<VelbeNia.BookItem>();
                    bool bSpine = loader.getSpine(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItem book2 in lstBook)
                    {
                        if (book2.strMediaType.Equals("application/xhtml+xml"))
                        {
                            newItem.addBookToc(1, book2.strId, strVPath + book2.strHref, "");
                        }
                    }
                }
                else
                {
                    List<VelbeNia.EBookChapter> lstChild = chapter.getChildList();
                    if (lstChild.Count != 0)
                    {
                        foreach (VelbeNia.EBookChapter c in lstChild)
                        {
                            newItem.addBookTocNcx(c.getDepth(), c.getId(), strVPath + c.getSrc(), c.getTitle());
                            if (c.isHasChild())
                            {
                                //1
                                List<VelbeNia.EBookChapter> lstChild2 = c.getChildList();
                                foreach (VelbeNia.EBookChapter c2 in lstChild2)
                                {
                                    newItem.addBookTocNcx(c2.getDepth(), c2.getId(), strVPath + c2.getSrc(), c2.getTitle());
                                    if (c2.isHasChild())
                                    {
                                        //2
                                        List<VelbeNia.EBookChapter> lstChild3 = c2.getChildList();
                                        foreach (VelbeNia.EBookChapter c3 in lstChild3)
                                        {
                                            newItem.addBookTocNcx(c3.getDepth(), c3.getId(), strVPath + c3.getSrc(), c3.getTitle());
                                        }
                                    }
                                }
                            }
                        }
                    }

                    List<VelbeNia.BookItemEx> lstBook = new List<VelbeNia.BookItemEx>();
                    bool bSpine = loader.getSpineEx(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }
                    foreach (VelbeNia.BookItemEx book1 in lstBook)
                    {
                        newItem.addBookToc(1, book1.m_strId, book1.m_strZIPFilePath, "");
                    }
                }
            }
            else
            {
                if (book.m_strVer.Equals("3"))
                {
                    List<VelbeNia.BookItem> lstBook = new List<VelbeNia.BookItem>();
                    bool bSpine = loader.getSpine(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItem book2 in lstBook)
                    {
                        if (book2.strMediaType.Equals("application/xhtml+xml"))
                        {
                            newItem.addBookToc(1, book2.strId, strVPath + book2.strHref, "");
                        }
                    }
                }
                else
                {
                    List<VelbeNia.BookItemEx> lstBook = new List<VelbeNia.BookItemEx>();
                    bool bSpine = loader.getSpineEx(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItemEx book1 in lstBook)
                    {
                        newItem.addBookToc(1, book1.m_strId, book1.m_strZIPFilePath, "");
                    }
                }
            }

            // The cover is loaded after the TOC is built and before the archive is unzipped.
            newItem.loadCover();

            string strExtractPath = newItem.getDefRootPath();

            // The extract folder is created if missing. Unzip errors here are not caught, so they
            // leave the method before any save or key recording.
            if (!System.IO.Directory.Exists(strExtractPath))
            {
                System.IO.Directory.CreateDirectory(strExtractPath);
            }

            LanneZa.RegBook.RegBookItemHelper.unzipFolder(strAbsoluteFilePath, strExtractPath, "", false);

            if (newItem != null)
            {
                if (newItem.isContentType_ImgBook())
                {
                    if (newItem.isDRM())
                    {
                        newItem.extractResDrmImg(manager);
                    }
                    else
                    {
                        newItem.extractResImg();
                    }
                }

                newItem.saveBookToc();
                newItem.saveBookInfo(manager);
                newItem.changeBookData(true, -1, "", -1, -1, -1);
                newItem.saveBookData();
            }

            //키를 보관
            manager.addIdentKeyB(strIdentKey, strMivaLiaKey);

            return newItem;
        }

        /// <summary>
        /// Imports a local EPUB with no MivaLia key. outIdentKey is non-empty only when null is
        /// returned because the book is already present. This lets callers tell a duplicate from a
        /// failure, where it stays "".
        /// </summary>
        public static Book regItemByOneFileEPub2(out string outIdentKey,
            LanneZa.Mgmt.Manager manager, 
            string strAbsoluteFilePath, int nCoverWidth, int nCoverHeight)
        {
            // outIdentKey is cleared first, so every return leaves "" except the duplicate case
            // below.
            outIdentKey = "";
            Book newItem = null;
            VelbeNia.BookInfo book = null;
            VelbeNia.EPubFileLoader loader = null;
            string strIdentKey = "";            

            loader = new VelbeNia.EPubFileLoader();
            loader.loadEPub(strAbsoluteFilePath);

            book = new VelbeNia.BookInfo();
            loader.getBookInfo(book);
            strIdentKey = book.m_strIdent.Trim();
            if (!isValidateKey(strIdentKey))
            {
                strIdentKey = book.m_strIdentUUID.Trim();
                if (!isValidateKey(strIdentKey))
                {
                    strIdentKey = book.m_strIdentISBN.Trim();
                    if (strIdentKey.Equals(""))
                    {
                        strIdentKey = strAbsoluteFilePath;
                    }
                }
            }

            if (_isHasIdentKey(manager, strIdentKey))
            {
                // On a duplicate, the chosen key goes back through outIdentKey and nothing is
                // created.
                outIdentKey = strIdentKey;
                return null;
            }

            // No setNavPath call follows, so here version "3" books get no EPUB toc file path,
            // unlike in regItem and regItemByOneFileEPub.
            newItem = BookItemFactory.createEPub(book.m_strVer);

            newItem.setExistContent(true);

            // Local files carry an empty MivaLia key, and the same empty value is recorded with
            // the ident key at the end.
            newItem.setIdentKey(strIdentKey, "");
            newItem.setAbsoluteFilePath(strAbsoluteFilePath);

            if (!book.m_strCoverPath.Equals(""))
            {
                loader.saveCoverImage(book.m_strCoverPath, newItem.getCoverPath());
            }

            string strCoverPath = "";
            if (book.m_strCoverThumnailPath.Equals(""))
            {
                strCoverPath = book.m_strCoverPath;
            }
            else
            {
                strCoverPath = book.m_strCoverThumnailPath;
            }
            try
            {
                loader.saveThumbImage(strCoverPath, newItem.getThumbPath(), nCoverWidth, nCoverHeight);
            }
            catch (System.Exception)
            {
            }

            newItem.setDRM("0");    //데이터 파일 복호화완료 여부
            newItem.setContentType(book.m_strType);

            newItem.setReadDirection(book.m_strReadDirection);

            newItem.setTitle(book.m_strTitle);
            newItem.setAuthor(book.m_strCreator);
            newItem.setCompany(book.m_strPublisher);
            newItem.setIdentifier(book.m_strIdent.Trim());
            newItem.setIsbn(book.m_strIdentISBN.Trim());
            newItem.setDescription(book.m_strDescription);
            newItem.setPubDate(book.m_strDate);
            // The registration time is set to now and no buy date is set.
            newItem.setRegTime(LanneZa.Mgmt.Utility.getDatatime());

            // The TOC is built the same way as in regItem, with the same null returns on a failed
            // or empty spine; outIdentKey stays "" in those cases.
            String strVPath = loader.getVirtualPath();
            VelbeNia.EBookChapter chapter = loader.getBookChapter();
            if (chapter != null)
            {
                if (book.m_strVer.Equals("3"))
                {
                    List<VelbeNia.BookItem> lstBook = new List<VelbeNia.BookItem>();
                    bool bSpine = loader.getSpine(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItem book2 in lstBook)
                    {
                        if (book2.strMediaType.Equals("application/xhtml+xml"))
                        {
                            newItem.addBookToc(1, book2.strId, strVPath + book2.strHref, "");
                        }
                    }
                }
                else
                {
                    List<VelbeNia.EBookChapter> lstChild = chapter.getChildList();
                    if (lstChild.Count != 0)
                    {
                        foreach (VelbeNia.EBookChapter c in lstChild)
                        {
                            newItem.addBookTocNcx(c.getDepth(), c.getId(), strVPath + c.getSrc(), c.getTitle());
                            if (c.isHasChild())
                            {
                                //1
                                List<VelbeNia.EBookChapter> lstChild2 = c.getChildList();
                                foreach (VelbeNia.EBookChapter c2 in lstChild2)
                                {
                                    newItem.addBookTocNcx(c2.getDepth(), c2.getId(), strVPath + c2.getSrc(), c2.getTitle());
                                    if (c2.isHasChild())
                                    {
                                        //2
                                        List<VelbeNia.EBookChapter> lstChild3 = c2.getChildList();
                                        foreach (VelbeNia.EBookChapter c3 in lstChild3)
                                        {
                                            newItem.addBookTocNcx(c3.getDepth(), c3.getId(), strVPath + c3.getSrc(), c3.getTitle());
                                        }
                                    }
                                }
                            }
                        }
                    }

                    List<VelbeNia.BookItemEx> lstBook = new List<VelbeNia.BookItemEx>();
                    bool bSpine = loader.getSpineEx(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItemEx book1 in lstBook)
                    {
                        newItem.addBookToc(1, book1.m_strId, book1.m_strZIPFilePath, "");
                    }
                }
            }
            else
            {
                if (book.m_strVer.Equals("3"))
                {
                    List<VelbeNia.BookItem> lstBook = new List<VelbeNia.BookItem>();
                    bool bSpine = loader.getSpine(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItem book2 in lstBook)
                    {
                        if (book2.strMediaType.Equals("application/xhtml+xml"))
                        {
                            newItem.addBookToc(1, book2.strId, strVPath + book2.strHref, "");
                        }
                    }
                }
                else
                {
                    List<VelbeNia.BookItemEx> lstBook = new List<VelbeNia.BookItemEx>();
                    bool bSpine = loader.getSpineEx(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItemEx book1 in lstBook)
                    {
                        newItem.addBookToc(1, book1.m_strId, book1.m_strZIPFilePath, "");
                    }
                }
            }

            // As in regItem, the cover is loaded between TOC building and the unzip.
            newItem.loadCover();

            string strExtractPath = newItem.getDefRootPath();

            if (!System.IO.Directory.Exists(strExtractPath))
            {
                System.IO.Directory.CreateDirectory(strExtractPath);
            }

            // The unzip passes false as its last argument, as the other local imports do, and is
            // not wrapped in a try.
            LanneZa.RegBook.RegBookItemHelper.unzipFolder(strAbsoluteFilePath, strExtractPath, "", false);

            if (newItem != null)
            {
                if (newItem.isContentType_ImgBook())
                {
                    if (newItem.isDRM())
                    {
                        newItem.extractResDrmImg(manager);
                    }
                    else
                    {
                        newItem.extractResImg();
                    }
                }

                newItem.saveBookToc();
                newItem.saveBookInfo(manager);
                newItem.changeBookData(true, -1, "", -1, -1, -1);
                newItem.saveBookData();
            }

            //키를 보관
            manager.addIdentKeyB(strIdentKey, "");

            return newItem;
        }

        /// <summary>
        /// Imports a local EPUB through the loader's one-file load, with an empty MivaLia key.
        /// outIdentKey is non-empty only on a duplicate, as in regItemByOneFileEPub2. Unlike that
        /// method, it returns null when the load fails and sets the EPUB toc path for version "3".
        /// </summary>
        public static Book regItemByOneFileEPub(out string outIdentKey, 
            LanneZa.Mgmt.Manager manager, 
            string strAbsoluteFilePath, int nCoverWidth, int nCoverHeight)
        {
            outIdentKey = "";
            Book newItem = null;
            VelbeNia.BookInfo book = null;
            VelbeNia.EPubFileLoader loader = null;
            string strIdentKey = "";

            loader = new VelbeNia.EPubFileLoader();
            // This uses loadEPub_OneFile rather than loadEPub; a failure returns null with
            // outIdentKey still "".
            if (!loader.loadEPub_OneFile(strAbsoluteFilePath))
            {
                return null;
            }

            book = new VelbeNia.BookInfo();
            // The result of getBookInfo is not tested here; the key chain below reads whatever
            // fields it filled.
            loader.getBookInfo(book);
            strIdentKey = book.m_strIdent.Trim();

            if (!isValidateKey(strIdentKey))
            {
                strIdentKey = book.m_strIdentUUID.Trim();
                if (!isValidateKey(strIdentKey))
                {
                    strIdentKey = book.m_strIdentISBN.Trim();
                    if (strIdentKey.Equals(""))
                    {
                        strIdentKey = strAbsoluteFilePath;
                    }
                }
            }
            // The duplicate check returns the chosen key through outIdentKey before any item or
            // file is created.
            if (_isHasIdentKey(manager, strIdentKey))
            {
                outIdentKey = strIdentKey;
                return null;
            }

            newItem = BookItemFactory.createEPub(book.m_strVer);
            // The toc path is set right after creation, before the keys and cover.
            setNavPath(newItem, loader, book);

            newItem.setExistContent(true);

            // The empty MivaLia key set here is the same value recorded with addIdentKeyB at the
            // end.
            newItem.setIdentKey(strIdentKey, "");
            newItem.setAbsoluteFilePath(strAbsoluteFilePath);

            if (!book.m_strCoverPath.Equals(""))
            {
                loader.saveCoverImage(book.m_strCoverPath, newItem.getCoverPath());
            }

            string strCoverPath = "";
            if (book.m_strCoverThumnailPath.Equals(""))
            {
                strCoverPath = book.m_strCoverPath;
            }
            else
            {
                strCoverPath = book.m_strCoverThumnailPath;
            }

            try
            {
                loader.saveThumbImage(strCoverPath, newItem.getThumbPath(), nCoverWidth, nCoverHeight);
            }
            catch (System.Exception)
            {
            }

            newItem.setDRM("0");    //데이터 파일 복호화완료 여부
            newItem.setContentType(book.m_strType);

            newItem.setReadDirection(book.m_strReadDirection);

            newItem.setTitle(book.m_strTitle);
            newItem.setAuthor(book.m_strCreator);
            newItem.setCompany(book.m_strPublisher);
            newItem.setIdentifier(book.m_strIdent.Trim());
            newItem.setIsbn(book.m_strIdentISBN.Trim());
            newItem.setDescription(book.m_strDescription);
            newItem.setPubDate(book.m_strDate);
            // As in regItemByOneFileEPub2, only the registration time is set and there is no buy
            // date.
            newItem.setRegTime(LanneZa.Mgmt.Utility.getDatatime());

            // The TOC is built the same way as in the other EPUB imports: spine entries for
            // version "3", otherwise up to three levels of chapters followed by spine entries.
            String strVPath = loader.getVirtualPath();
            VelbeNia.EBookChapter chapter = loader.getBookChapter();
            if (chapter != null)
            {
                if (book.m_strVer.Equals("3"))
                {
                    List<VelbeNia.BookItem> lstBook = new List<VelbeNia.BookItem>();
                    bool bSpine = loader.getSpine(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItem book2 in lstBook)
                    {
                        if (book2.strMediaType.Equals("application/xhtml+xml"))
                        {
                            newItem.addBookToc(1, book2.strId, strVPath + book2.strHref, "");
                        }
                    }
                }
                else
                {
                    List<VelbeNia.EBookChapter> lstChild = chapter.getChildList();
                    if (lstChild.Count != 0)
                    {
                        foreach (VelbeNia.EBookChapter c in lstChild)
                        {
                            newItem.addBookTocNcx(c.getDepth(), c.getId(), strVPath + c.getSrc(), c.getTitle());
                            if (c.isHasChild())
                            {
                                //1
                                List<VelbeNia.EBookChapter> lstChild2 = c.getChildList();
                                foreach (VelbeNia.EBookChapter c2 in lstChild2)
                                {
                                    newItem.addBookTocNcx(c2.getDepth(), c2.getId(), strVPath + c2.getSrc(), c2.getTitle());
                                    if (c2.isHasChild())
                                    {
                                        //2
                                        List<VelbeNia.EBookChapter> lstChild3 = c2.getChildList();
                                        foreach (VelbeNia.EBookChapter c3 in lstChild3)
                                        {
                                            newItem.addBookTocNcx(c3.getDepth(), c3.getId(), strVPath + c3.getSrc(), c3.getTitle());
                                        }
                                    }
                                }
                            }
                        }
                    }

                    List<VelbeNia.BookItemEx> lstBook = new List<VelbeNia.BookItemEx>();
                    bool bSpine = loader.getSpineEx(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }
                
                    foreach (VelbeNia.BookItemEx book1 in lstBook)
                    {
                        newItem.addBookToc(1, book1.m_strId, book1.m_strZIPFilePath, "");
                    }
                }
            }
            else
            {
                if (book.m_strVer.Equals("3"))
                {
                    List<VelbeNia.BookItem> lstBook = new List<VelbeNia.BookItem>();
                    bool bSpine = loader.getSpine(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }

                    foreach (VelbeNia.BookItem book2 in lstBook)
                    {
                        if (book2.strMediaType.Equals("application/xhtml+xml"))
                        {
                            newItem.addBookToc(1, book2.strId, strVPath + book2.strHref, "");
                        }
                    }
                }
                else
                {
                    List<VelbeNia.BookItemEx> lstBook = new List<VelbeNia.BookItemEx>();
                    bool bSpine = loader.getSpineEx(lstBook);
                    if (bSpine == false || lstBook.Count == 0)
                    {
                        return null;
                    }
                
                    foreach (VelbeNia.BookItemEx book1 in lstBook)
                    {
                        newItem.addBookToc(1, book1.m_strId, book1.m_strZIPFilePath, "");
                    }
                }
            }

            newItem.loadCover();

            string strExtractPath = newItem.getDefRootPath();

            if (!System.IO.Directory.Exists(strExtractPath))
            {
                System.IO.Directory.CreateDirectory(strExtractPath);
            }

            // The unzip runs after the cover is loaded. Its exceptions are not caught, so the key
            // below is then never recorded.
            LanneZa.RegBook.RegBookItemHelper.unzipFolder(strAbsoluteFilePath, strExtractPath, "", false);

            if (newItem != null)
            {
                if (newItem.isContentType_ImgBook())
                {
                    if (newItem.isDRM())
                    {
                        newItem.extractResDrmImg(manager);
                    }
                    else
                    {
                        newItem.extractResImg();
                    }
                }

                newItem.saveBookToc();
                newItem.saveBookInfo(manager);
                newItem.changeBookData(true, -1, "", -1, -1, -1);
                newItem.saveBookData();
            }

            //키를 보관
            manager.addIdentKeyB(strIdentKey, "");

            return newItem;
        }
        #endregion
    }
}
