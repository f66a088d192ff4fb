/*
 * Keeps one shared registry of binder sync processes, keyed by binder id and reached through a
 * single static instance. Every operation locks the dictionary itself, so calls from different
 * threads run one at a time. Removing an entry also disposes its process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Logging.AspectFactory;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public class ProcessContainer : IProcessContainer
    {
        private static readonly IProcessContainer _instance = new ProcessContainer();

        public static IProcessContainer Instance { get { return _instance; } }
        /// <summary>
        /// BinderGuid arguments are stored under their converted Guid form.
        /// </summary>
        private readonly Dictionary<Guid, Process> _syncBinders;

        private ProcessContainer()
        {
            _syncBinders = new Dictionary<Guid, Process>();
        }

        public void Add(BinderGuid binderGuid, Process binderSync)
        {
            lock (_syncBinders)
            {
                // Dictionary.Add throws ArgumentException when the binder is already registered,
                // and the existing entry is kept.
                _syncBinders.Add(binderGuid, binderSync);
            }
        }

        public Process Get(BinderGuid binderGuid)
        {
            Process process;
            lock (_syncBinders)
            {
                // An unknown binder leaves process null, so callers get null instead of an
                // exception.
                _syncBinders.TryGetValue(binderGuid, out process);
            }
            return process;
        }

        public void Remove(BinderGuid binderGuid)
        {
            lock (_syncBinders)
            {
                Process process;
                if (_syncBinders.TryGetValue(binderGuid, out process))
                {
                    // Disposal happens inside the lock, so Get cannot hand out the process
                    // mid-disposal; if Dispose throws, the entry stays.
                    process.Dispose();
                    _syncBinders.Remove(binderGuid);
                }
            }
        }

        public bool Empty()
        {
            lock (_syncBinders)
            {
                return !_syncBinders.Any();
            }
        }
    }
}
