/*
 * Holds the state shared by the partial Process class during a binder sync. The parameters,
 * pattern factory, event wirer and conflict handler are read-only. The local and remote admin and
 * bin data access layers and the operation controller are reassignable fields. The finalize flags
 * and versions are read by PostExecute_Binder, and the cleanup list and wait handle are used by
 * PostExecute_Cleanup.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.BL.Features.Services;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Handlers;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.IXLog;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure.Helpers;
using Galdalin.Engagement.Infrastructure.Windows;
using Newtonsoft.Json.Linq;
using static Galdalin.Engagement.BL.Features.Sync.Constants;

namespace Galdalin.Engagement.BL.Features.Sync.Binder {
	public partial class Process : IDisposable {
		#region Fields

		protected readonly Binder.Parameters _parameters;
		private readonly IProcessContainer _processContainer;
		protected readonly Patterns.IPatternFactory _patternFactory;
		private readonly Events.IEventWirer _eventWirer;
		private readonly IConflictHandler _conflictHandler;

		protected IWmAdminDataAccessLayer _localDataAccessLayer;
		protected IWmAdminDataAccessLayer _remoteDataAccessLayer;
		protected IWmBinDataAccessLayer _localBinDataAccessLayer;
		protected IWmBinDataAccessLayer _remoteBinDataAccessLayer;

		protected IBinderOperationController _binderOperationController;

		/// <summary>
		/// PostExecute_Binder copies one side's finalize version to the other side only if that
		/// side is finalized and its version is higher, or the other side's binder is being
		/// replaced.
		/// </summary>
		protected bool _localFinalized = false;
		protected bool _remoteFinalized = false;
		protected double _localFinalizeVersion = 0;
		protected double _remoteFinalizeVersion = 0;

		/// <summary>
		/// The list also serves as the lock object that guards _cleanupFinished between the waiting
		/// thread and the completion handlers.
		/// </summary>
		private List<(IOperation Operation, IOperationQueue Queue)> _cleanUpOperations;
		private System.Threading.ManualResetEvent _cleanupFinished;

		#endregion
	}
}
