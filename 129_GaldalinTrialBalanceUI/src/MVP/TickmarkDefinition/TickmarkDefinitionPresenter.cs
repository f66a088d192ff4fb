/*
 * Presenter behind a tickmark definition grid. It loads tickmarks from the query service into view
 * models, caching each thumbnail in a private ImageList keyed by file name, and exposes them
 * through a BindingSource whose new rows come from GetDefaultViewModel. Per-field checks,
 * whole-row checks and saves all turn the view model into a fresh request model, run the validator
 * or command on it, and copy the request's IDataErrorInfo messages back onto the row. AttachView
 * must be called before import, export, image selection or RefreshView can reach the view, and
 * Changed is raised after successful inserts, updates, deletes and imports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.IO;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.TrialBalance.Infrastructure;
using Image = System.Drawing.Image;

namespace Galdalin.TrialBalance.UI.MVP.TickmarkDefinition
{
    /// <summary>Manages panel presentation logic.</summary>
    public class TickmarkDefinitionPresenter : ITickmarkDefinitionPresenter
    {
        #region Private Fields

        private readonly ITickmarkCommands _commands;

        private readonly IImportAndExportTickmarks _importer;
        /// <summary>
        /// Thumbnail cache keyed by tickmark file name, shared by AllTickmarks and UpdateTickmark;
        /// RefreshView empties it after each grid reload.
        /// </summary>
        private readonly ImageList _localImageList = new ImageList();
        private readonly ITickmarkQueries _queries;
        private readonly ITickmarkFilsystem _tickmarkFileSystem;
        private readonly IValidateTickmarks _validator;
        /// <summary>
        /// Replaced on every GetGridBindingSource call; the ListChanged handler reads whichever
        /// instance is current.
        /// </summary>
        private BindingSource _gridBindingSource;
        /// <summary>
        /// Null until AttachView; ImportTickmarks, AddImageToDbFilesystem and GetExportFilePath use
        /// it without a check, so the view must be attached first.
        /// </summary>
        private ITickmarkDefinitionView _view;

        #endregion Private Fields

        #region Public Constructors

        public TickmarkDefinitionPresenter(ITickmarkFilsystem tickmarkFileSystem, ITickmarkQueries queries,
            IValidateTickmarks validator, ITickmarkCommands commands, IImportAndExportTickmarks importer)
        {
            _tickmarkFileSystem = tickmarkFileSystem;
            _queries = queries;
            _validator = validator;
            _commands = commands;
            _importer = importer;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Only ever set to true here, after a data-changing command or import succeeds; resetting
        /// it is left to callers.
        /// </summary>
        public bool Changed { get; set; }

        #endregion Public Properties
        #region Public Methods

        /// <summary>
        /// Returns an empty list when the query yields null or nothing; otherwise one initialized
        /// view model per stored tickmark.
        /// </summary>
        public List<TickmarkViewModel> AllTickmarks()
        {
            var allTickmarks = _queries.AllTickmarks();
            var viewModel = new List<TickmarkViewModel>();
            if (allTickmarks == null || allTickmarks.Count < 1) return viewModel;

            viewModel = allTickmarks.Select(m=>
            { 
                var filename = string.Empty;
                Image thumbnail = null;
                // A stored file name whose image is not in the database folder is not kept: the
                // row gets Filename "" and a null Image, so the grid shows no picture.
                if (_tickmarkFileSystem.ImageExists(m.Filename))
                {
                    filename = m.Filename;
                    thumbnail = GetTickmarkImage(_localImageList, filename);
                }
                var vm = new TickmarkViewModel
                {
                    Id = m.Id,
                    Name = m.Name,
                    Description = m.Description,
                    Filename = filename,
                    Image = thumbnail,
                   
                };
                vm.SetInitalized();
                return vm;
            }).ToList();
         
            return viewModel;
        }

        /// <summary>
        /// The null Id marks the row as new, which makes SaveTickmark route it to InsertTickmark.
        /// </summary>
        public TickmarkViewModel GetDefaultViewModel()
        {
            var vm = new TickmarkViewModel
            {
                Id = null,
                Name = string.Empty,
                Description = string.Empty,
                Filename = null,
                Image = null
            };
            vm.SetInitalized();
            return vm;
        }

        public void ValidateTickmarkDescription(TickmarkViewModel viewModel, string proposed)
        {
            // Only this field's error is cleared first; CopyErrors is then called with clearAll
            // false so errors on the other fields stay on the row.
            viewModel.SetFieldError("Description", null);
            var request = ToRequest(viewModel);
            _validator.ValidateTickmarkDescription(request, proposed);
            CopyErrors(request, viewModel,false);
        }

        public void ValidateTickmarkFilename(TickmarkViewModel viewModel, string proposed)
        {
            viewModel.SetFieldError("Filename", null);
            var request = ToRequest(viewModel);
            _validator.ValidateTickmarkFilename(request, proposed);
            CopyErrors(request, viewModel, false);
        }

        public void ValidateTickmarkName(TickmarkViewModel viewModel, string proposedName)
        {
            viewModel.SetFieldError("Name", null);
            var request = ToRequest(viewModel);
            _validator.ValidateTickmarkName(request, proposedName);
            CopyErrors(request, viewModel, false);
        }

        /// <summary>
        /// A null list returns false without asking. Confirmation comes before the selection check,
        /// and an empty list counts as all-null (All is true for no elements), so it also triggers
        /// the no-rows message and returns false.
        /// </summary>
        public bool PrepareToDeleteTickmarks(List<TickmarkViewModel> viewModels)
        {
            if (viewModels == null) return false;
            if (!ConfirmDelete()) return false;

            if (viewModels.All(vm=>vm == null))
            {
                TellUserNoRowsSelected();
                return false;
            }

            return true;
        }

        public bool ConfirmDelete()
        {
            var msgBoxFlags = MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question;
            // DisplayMessageBox returns a number that is cast to DialogResult; only Yes confirms
            // here.
            var result =(DialogResult)ErrorHandler.DisplayMessageBox(MessageId.DeleteTickmarkConfirm, msgBoxFlags);

            return result == DialogResult.Yes;
        }

        public void ValidateTickmark(TickmarkViewModel viewModel)
        {
            // Rows that still need edits, or have none, are left alone; otherwise all existing
            // errors are replaced by this full validation's results.
            if (viewModel.NeedsEdits()) return;
            if (!viewModel.HasEdits()) return;
            var request = ToRequest(viewModel);
            _validator.Validate(request);
            CopyErrors(request, viewModel);
        }

        public bool IsReadyForSave(TickmarkViewModel viewModel)
        {
            return !viewModel.NeedsEdits();
        }


        /// <summary>
        /// The target path comes from the view's file dialog and is handed to the exporter as
        /// returned, blank or not.
        /// </summary>
        public void ExportTickmarks()
        {
            var exportFilePath = GetExportFilePath();
            _importer.ExportTickmarks(exportFilePath);
        }

        public void ImportTickmarks()
        {
            var filename = _view.SelectExportFile(_tickmarkFileSystem.TickmarkDatabaseDirectory, "tickmark (*.azg)|*.azg");
            _importer.ImportTickmarks(filename);
            // The grid is rebuilt from the database after the import so the imported tickmarks
            // appear.
            RefreshView();
            Changed = true;
        }

        
        /// <summary>
        /// A cache hit returns the stored image without reading disk; on a miss the file is loaded
        /// from the database folder and added under its file name. Any exception is traced and the
        /// method returns whatever was loaded so far, null if loading failed.
        /// </summary>
        public Image GetTickmarkImage(ImageList imageList, string filename)
        {
            Image thumbnail = null;
            try
            {
                if (AlreadyAddedPicture(imageList, filename))
                {
                    thumbnail = imageList.Images[filename];
                    return thumbnail;
                }
                var fullFilePath = FullFilenamePath(filename);
                thumbnail = ImageHelper.FromPathThroughMemoryStream(fullFilePath);
                imageList.Images.Add(filename, thumbnail);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return thumbnail;
        }

        /// <summary>
        /// AddingNew is wired before the data source is set, so rows the grid adds are default view
        /// models with a null Id.
        /// </summary>
        public BindingSource GetGridBindingSource()
        {
            _gridBindingSource = new BindingSource();

            _gridBindingSource.AddingNew += GridBindingSource_AddingNew;
            _gridBindingSource.ListChanged += GridBindingSource_ListChanged;

            _gridBindingSource.DataSource = new BindingList<TickmarkViewModel>(AllTickmarks());
            return _gridBindingSource;
        }

        /// <summary>
        /// Returns (success, file name). A cancelled dialog's result is passed back unchanged. A
        /// blank selection gives (false, ""), and a path with no directory shows an error and gives
        /// (false, full path). A failed copy is traced and gives (false, ""). On success only the
        /// bare name is returned, e.g. C:\pics\check.bmp gives "check.bmp".
        /// </summary>
        public Tuple<bool, string> AddImageToDbFilesystem()
        {
            var result = _view.SelectImageFile(_tickmarkFileSystem.TickmarkDatabaseDirectory, "Pictures (*.bmp)|*.bmp");
            if (!result.Item1) return result;

            var sourceFilename = result.Item2;

            if (string.IsNullOrWhiteSpace(sourceFilename))
            {
                return new Tuple<bool, string>(false, string.Empty);
            }
            
            var sourcePath = System.IO.Path.GetDirectoryName(sourceFilename);
            var fileNameLookup = System.IO.Path.GetFileName(sourceFilename);
            if (string.IsNullOrWhiteSpace(sourcePath))
            {
                ErrorHandler.DisplayMessageBox(MessageId.PictureFilenameIsInvalidInAddImageToDbFilesystem, MsgBoxStyle.Critical);
                return new Tuple<bool, string>(false, sourceFilename);
            }
            try
            {
                _tickmarkFileSystem.CopyImageFileToDbPath(sourceFilename);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return new Tuple<bool, string>(false, string.Empty);
            }

            return new Tuple<bool, string>(true, fileNameLookup);
        }

        public bool CheckToDelete()
        {
            var msgBoxFlags = MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question;
            var result = (DialogResult)ErrorHandler.DisplayMessageBox(MessageId.DeleteTickmarkConfirm, msgBoxFlags);

            // Unlike ConfirmDelete, any answer other than No counts as consent.
            return result != DialogResult.No;
        }

        public void TellUserNoRowsSelected()
        {

            ErrorHandler.DisplayMessageBox(MessageId.MustSelectRowForDeleteWhenDeleteTickmark, MsgBoxStyle.Information);
        }


        public void AttachView(ITickmarkDefinitionView view)
        {
            _view = view;
        }

        public void SaveTickmark(TickmarkViewModel viewModel)
        {
            if (viewModel == null) return;
            // Rows that still need edits are not validated or saved.
            if (!IsReadyForSave(viewModel)) return;

            var request = ToRequest(viewModel);

            _validator.Validate(request);
            CopyErrors(request, viewModel);

            // Validation errors or missing edits stop the save; otherwise a null Id means an
            // insert and any Id means an update.
            if (viewModel.HasErrorsOrNeedsEdits()) return;
            if (!viewModel.Id.HasValue)
            {
                InsertTickmark(viewModel);
            }
            else
            {
                UpdateTickmark(viewModel);
            }
        }

        public void RefreshView()
        {
            // Without an attached view this does nothing.
            if (_view != null)
            {
                var source = GetGridBindingSource();
                _view.ReloadGrid(source);

                // The cache is emptied after the reload, so later GetTickmarkImage calls read
                // images from disk again.
                _localImageList.Images.Clear();
            }
        }

        /// <summary>
        /// On success the row takes the Id left on the request after the insert command. On an
        /// exception the request's errors are copied, the message is shown, and the row's edit is
        /// not ended.
        /// </summary>
        private void InsertTickmark(TickmarkViewModel viewModel)
        {
            var request = ToRequest(viewModel);
            try
            {
                _commands.InsertNewTickmark(request);
                viewModel.Id = request.Id;
                Changed = true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                CopyErrors(request, viewModel);
                MessageBox.Show(e.Message);
                return;
            }

            // Errors the command's validation left on the request reach the row. EndEditIfNoErrors
            // then commits the edit only when none are left.
            CopyErrors(request, viewModel);
            viewModel.EndEditIfNoErrors();
        }

        /// <summary>
        /// After a successful update the thumbnail is fetched for the row's current file name, from
        /// the cache or from disk. Failures are handled as in InsertTickmark.
        /// </summary>
        private void UpdateTickmark(TickmarkViewModel viewModel)
        {
            var request = ToRequest(viewModel);
            try
            {
                _commands.UpdateTickkmark(request);
                viewModel.Image = GetTickmarkImage(_localImageList, viewModel.Filename);
                Changed = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                CopyErrors(request, viewModel);
                MessageBox.Show(ex.Message);
                return;
            }
            CopyErrors(request, viewModel);
            viewModel.EndEditIfNoErrors();
        }

        /// <summary>
        /// Reads the Name, Description and Filename errors through the request's IDataErrorInfo
        /// indexer. Blank messages are skipped, so with clearAll false they never erase an error
        /// already on the row.
        /// </summary>
        private static void CopyErrors(TickmarkRequestModel request, TickmarkViewModel viewModel,  bool clearAll = true)
        {
            if (clearAll)
            {
                viewModel.ClearErrors();
            }
            IDataErrorInfo info = request;
            var resultName = info["Name"];
            if (!string.IsNullOrWhiteSpace(resultName))
                viewModel.SetFieldError("Name", resultName);

            var resultDescr = info["Description"];
            if (!string.IsNullOrWhiteSpace(resultDescr))
                viewModel.SetFieldError("Description", resultDescr);

            var resultFilename =  info["Filename"];
            if (!string.IsNullOrWhiteSpace(resultFilename))
                viewModel.SetFieldError("Filename", resultFilename);

        }

        public string FullFilenamePath(string filename)
        {
            return _tickmarkFileSystem.DbFilePath(filename);
        }

        /// <summary>
        /// A new request is built on each call, so the errors it carries come only from the
        /// validator or command run on it afterwards.
        /// </summary>
        public TickmarkRequestModel ToRequest(TickmarkViewModel viewModel)
        {
            var request = new TickmarkRequestModel
            {
                Id = viewModel.Id,
                Name = viewModel.Name,
                Description = viewModel.Description,
                Filename = viewModel.Filename
            };
          
            return request;
        }
        private bool AlreadyAddedPicture(ImageList imageList, string fileName)
        {
            return imageList.Images.ContainsKey(fileName);
        }

        private void GridBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            var bs = _gridBindingSource;
            var index = e.NewIndex;

            TickmarkViewModel viewModel = null;
            // NewIndex can be -1, for example on a Reset, or point past the end, so the row is
            // looked up only when the index is in range.
            if (index >= 0 && index < bs.Count)
            {
                viewModel = bs[index] as TickmarkViewModel;
                
            }

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    break;

                case ListChangedType.ItemMoved:
                    break;

                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;

                case ListChangedType.Reset:
                    break;

                case ListChangedType.ItemChanged:
                    break;

                case ListChangedType.ItemDeleted:
                    break;
            }
        }
        /// <summary>
        /// Deletes each saved row by Id through the commands. It neither removes the rows from the
        /// binding list nor refreshes the view, and command exceptions are not caught here.
        /// </summary>
        public void DeleteTickmarks(List<TickmarkViewModel> viewModels)
        {
            if (viewModels == null) return;

            foreach (var vm in viewModels)
            {
                if (vm == null) continue;
                // Unsaved rows have nothing in the database, so they are skipped and the saved
                // rows after them are still deleted.
                if (!vm.Id.HasValue) continue;

                var retVal = vm.Id.Value;
                _commands.DeleteTickmark(retVal);
                Changed = true;
            }
        }

        private void GridBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            var vm = GetDefaultViewModel();
            // Supplying the object keeps BindingSource from building the row itself, so new rows
            // start with a null Id and empty text.
            e.NewObject = vm;
        }

        private string GetExportFilePath()
        {
            var setupPath = _tickmarkFileSystem.TickmarkDatabaseDirectory;
            // The chosen path is returned as is, whether blank or not.
            var result = _view.SelectImportFile(setupPath, null, "tickmark (*.azg)|*.azg");
            if (string.IsNullOrWhiteSpace(result)) return result;
            return result;
        }

        #endregion Private Methods
    }
}
