using System;
using System.Collections.Generic;
using System.IO;

using log4net;
using log4net.Appender;
using log4net.Util;

namespace TeltaNia.Common.Logging.CustomAppender
{
    public class FpMultiFileAppender : RollingFileAppender, IDisposable
    {
        #region · IDisposable ·

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool _CalledFromApplication)
        {
            try
            {
            }
            catch
            {
            }
        }
        #endregion

        #region · Dynamic Name Tags ·

        private string zDynamicNameTagsDirectory;
        public string DynamicNameTagsDirectory
        {
            get { return zDynamicNameTagsDirectory; }
            set 
            { 
                zDynamicNameTagsDirectory = value; 
                // The value is split on ';' and empty entries are dropped, so "Tenant;;User" gives
                // two tags, applied in that order.
                string[] DirectoryList  = value.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
                DynamicNameTagDirectoryList = new List<string>(DirectoryList);
            }
        }
        private List<string> zDynamicNameTagDirectoryList;
        protected List<string> DynamicNameTagDirectoryList
        {
            // This never returns null. When the list is unset, a new empty list is returned, so
            // items added to it are not kept.
            get { return zDynamicNameTagDirectoryList == null ? new List<string>(0) : zDynamicNameTagDirectoryList; }
            set { zDynamicNameTagDirectoryList = value; }
        }

        private string zDynamicNameTagsFile;
        public string DynamicNameTagsFile
        {
            get { return zDynamicNameTagsFile; }
            set 
            { 
                zDynamicNameTagsFile = value; 
                string[] FileList  = value.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
                DynamicNameTagFileList = new List<string>(FileList);
            }
        }
        private List<string> zDynamicNameTagFileList;
        protected List<string> DynamicNameTagFileList
        {
            get { return zDynamicNameTagFileList == null ? new List<string>(0) : zDynamicNameTagFileList; }
            set { zDynamicNameTagFileList = value; }
        }
        /// <summary>
        /// Only Size and Composite modes adjust the count here; every other mode simply calls the
        /// base class. The roll-by-size decision is made from the real length on disk rather than
        /// from the writer's running count. The cast assumes QuietWriter is a
        /// CountingQuietTextWriter.
        /// </summary>
        protected override void AdjustFileBeforeAppend()
        {
            var curRollMode = this.RollingStyle;

            switch (curRollMode)
            {
                case RollingMode.Size:
                case RollingMode.Composite:
                    // En modo de Rolling por Size, se debe actualizar el último tamaño de archivo válido 
                    // para que el siguiente cálculo de tamaño de archivo sea correcto.
                    ((CountingQuietTextWriter)this.QuietWriter).Count = 0;

                    // With the count at zero, this call cannot roll by size, but in Composite mode
                    // it can still roll by date.
                    base.AdjustFileBeforeAppend();

                    // File is read again here, so it resolves to the path for the current thread's
                    // context properties. Example: a disk length of 12000 with MaxFileSize 10000
                    // sets the count to 12000, and the second base call rolls the file. A length
                    // exactly equal to MaxFileSize does not roll.
                    var CurentFileInfo = new FileInfo(this.File);
                    if(CurentFileInfo.Exists && CurentFileInfo.Length > this.MaxFileSize)
                    {
                        ((CountingQuietTextWriter)this.QuietWriter).Count = CurentFileInfo.Length;

                        base.AdjustFileBeforeAppend();
                    }

                    break;
                default:
                    base.AdjustFileBeforeAppend();
                    break;
            }
        }

        public override string File
        {
            // This is computed on every read from the current thread's ThreadContext, so different
            // threads can get different paths from the same appender.
            get {
                return this.ExtendedFilename(base.File);
            }
            set {

                base.File = value;
            }
        }
        /// <summary>
        /// A tag applies only when its ThreadContext property is a non-empty string; other tags are
        /// skipped. Directory tags nest folders in list order, and file tags add a "_value" suffix
        /// before the extension. Example: "logs\app.log" with directory value "A" and file value
        /// "B" gives "logs\A\app_B.log".
        /// </summary>
        public virtual string ExtendedFilename(string _Filename)
        {
            var CurrentDirectory =  Path.GetDirectoryName(_Filename);
            var CurrentFilename  =  Path.GetFileNameWithoutExtension(_Filename);
            var CurrentExtension =  Path.GetExtension(_Filename);

            var DynamicTagsData = string.Empty;

            //=============================================================================================
            // Generación de Directorio Dinámico
            //=============================================================================================

            // Se recorre los Tags de directorio (DynamicNameTagDirectoryList), 
            // y si existe un propiedad en ThreadContext con ese nombre, 
            // se añadir el valor de la propiedad a la ruta del archivo
            foreach (string DynamicNameTag in DynamicNameTagDirectoryList)
            {
                // Se intenta recuperar la propiedad del ThreadContext con el nombre del tag
                var TagPropertyValue = (ThreadContext.Properties[DynamicNameTag] as string);
                if(!string.IsNullOrEmpty(TagPropertyValue))
                {
                    DynamicTagsData += string.Format("{{Directory-tag {0}, value: '{1}' }}", DynamicNameTag, TagPropertyValue);

                    // Se añade el valor de la propiedad a la ruta del archivo. Se crece el ́árbol de directorios
                    CurrentDirectory = Path.Combine(CurrentDirectory, TagPropertyValue);
                }
            }

            //=============================================================================================
            // Generación de Nombre de archivo Dinámico
            //=============================================================================================

            // Se recorre los Tags de archivo (DynamicNameTag), 
            // y si existe una propiedad en ThreadContext con ese nombre, 
            // se añadir el valor de la propiedad a la ruta del archivo
            foreach (string DynamicNameTag in DynamicNameTagFileList)
            {
                // Se intenta recuperar la propiedad del ThreadContext con el nombre del tag
                var TagPropertyValue = (ThreadContext.Properties[DynamicNameTag] as string);
                if(!string.IsNullOrEmpty(TagPropertyValue))
                {
                    DynamicTagsData += string.Format("{{File-tag {0}, value: '{1}' }}", DynamicNameTag, TagPropertyValue);

                    // Se añade el valor de la propiedad a la ruta del archivo. Se crece el nombre del archivo
                    CurrentFilename = CurrentFilename += "_" + TagPropertyValue;
                }
            }

            var DynamicFileFullName = CurrentFilename + CurrentExtension;

            return Path.Combine(CurrentDirectory, DynamicFileFullName);
        }
        #endregion
    }
}
