/*
 * Keeps one IDisposable instance per managed thread and hands out handle objects that count its
 * users, disposing the instance when the last handle is released. The three dictionaries are keyed
 * by ManagedThreadId, so each thread sees its own instance, reference count and dispose flag
 * through the properties. GetInstance or InjectInstance sets or reuses the thread's instance,
 * raises the count and calls CreateHandle. CreateHandle gives the handle the instance and the
 * DisposeInstance callback, and releasing the handle lowers the count. Each member logs any
 * exception through ExceptionLogger and rethrows it.
 */
using Galdalin.CommonLibrary.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
namespace Galdalin.CommonLibrary.Infrastructure;
/// <summary>
/// <para>Code to facilitate a quasi-singleton pattern with dependency on the IDisposable interface</para>
/// </summary>
[ClassUsage("Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder", ApprovalNumber = "NA", ClassUsageRoundTwoStatisticsHI = 2.3, DesignMetricNestedMethodCallDepthHI = 2.1, DesignMetricNumberOfMethodCallsHI = 17.1, ComplexityRoundTwoStatisticsHI = 2.3, DuplicationRoundTwoStatisticsHI = 5.8, EncapsulationRoundTwoStatisticsHI = 2.3, InterfaceRoundTwoStatisticsHI = 2.3, LanguageRoundTwoStatisticsHI = 7.5, SizeOfDerivationRoundTwoStatisticsHI = 2.3)]
public class DisposableSingletonHolder<TInterface, TClass, THandle> : IDisposableSingletonHolder<TInterface, THandle> where TInterface : IDisposable where TClass : TInterface, new() where THandle : DisposableSingletonHandle<TInterface>, new()
{
    /// <summary>
    /// One lock for all threads that makes the check, create and count steps in GetInstance,
    /// InjectInstance, DisposeInstance and HasInstance atomic; each dictionary is also locked on
    /// its own for every single read or write.
    /// </summary>
    private readonly object _lockObject = new object();

    private readonly Dictionary<int, TInterface> _instances = new Dictionary<int, TInterface>();

    private readonly Dictionary<int, int> _refCounts = new Dictionary<int, int>();

    private readonly Dictionary<int, bool> _disposeRoots = new Dictionary<int, bool>();

    /// <summary>
    /// Per-thread view of _instances: a read gives default when the current thread has no entry,
    /// and assigning null removes the thread's entry, so a cleared instance leaves nothing behind.
    /// </summary>
    private TInterface _instance
    {
        get
        {
            try
            {
                lock (_instances)
                {
                    if (!_instances.TryGetValue(Thread.CurrentThread.ManagedThreadId, out var value))
                    {
                        return default(TInterface);
                    }

                    return value;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "private TInterface _instance");
                throw;
            }
        }
        set
        {
            try
            {
                lock (_instances)
                {
                    if (value == null)
                    {
                        _instances.Remove(Thread.CurrentThread.ManagedThreadId);
                    }
                    else
                    {
                        _instances[Thread.CurrentThread.ManagedThreadId] = value;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "_instance");
                throw;
            }
        }
    }

    /// <summary>
    /// Per-thread count of handles issued and not yet released; a missing entry reads as 0 and
    /// setting 0 removes the entry, while negative values are stored like any other non-zero value.
    /// </summary>
    public int RefCount
    {
        get
        {
            try
            {
                lock (_refCounts)
                {
                    if (!_refCounts.TryGetValue(Thread.CurrentThread.ManagedThreadId, out var value))
                    {
                        return 0;
                    }

                    return value;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "public int RefCount");
                throw;
            }
        }
        set
        {
            try
            {
                lock (_refCounts)
                {
                    if (value == 0)
                    {
                        _refCounts.Remove(Thread.CurrentThread.ManagedThreadId);
                    }
                    else
                    {
                        _refCounts[Thread.CurrentThread.ManagedThreadId] = value;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "RefCount");
                throw;
            }
        }
    }

    /// <summary>
    /// Per-thread flag telling DisposeInstance whether to dispose the instance at count zero; only
    /// false is stored, so a missing entry reads as true.
    /// </summary>
    public bool DisposeRoot
    {
        get
        {
            try
            {
                lock (_disposeRoots)
                {
                    if (!_disposeRoots.TryGetValue(Thread.CurrentThread.ManagedThreadId, out var value))
                    {
                        return true;
                    }

                    return value;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "public bool DisposeRoot");
                throw;
            }
        }
        set
        {
            try
            {
                lock (_disposeRoots)
                {
                    if (value)
                    {
                        _disposeRoots.Remove(Thread.CurrentThread.ManagedThreadId);
                    }

                    else
                    {
                        _disposeRoots[Thread.CurrentThread.ManagedThreadId] = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "DisposeRoot");
                throw;
            }
        }
    }

    public THandle Instance
    {
        get
        {
            try
            {
                return GetInstance();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "public THandle Instance");
                throw;
            }
        }
    }

    /// <summary>
    /// disposeRoot only takes effect when this call creates a new instance; with a live instance it
    /// is ignored.
    /// </summary>
    public THandle GetInstance(bool disposeRoot = true)
    {
        try
        {
            lock (_lockObject)
            {
                // Example: a thread called GetInstance(false) and released its only handle, so its
                // count is 0 and the instance is kept. A later GetInstance(true) disposes that
                // instance and creates a new one, while GetInstance(false) reuses it with a count
                // of 1.
                if (_instance == null || (RefCount <= 0 && disposeRoot))
                {
                    _instance?.Dispose();
                    _instance = Activator.CreateInstance<TClass>();

                    DisposeRoot = disposeRoot;
                    // Resets the count before the increment below, so a count driven negative by
                    // extra releases starts again at 1.
                    RefCount = 0;
                }

                RefCount++;
            }

            // Runs outside _lockObject but reads through the thread-keyed dictionary, so it sees
            // the instance this thread just set.
            return CreateHandle();
        }
        catch (Exception ex)
        {
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "public THandle GetInstance(bool disposeRoot)");
            throw;
        }
    }

    /// <summary>
    /// Unlike GetInstance, replacement here does not depend on disposeRoot. If the thread already
    /// has an instance with handles out, the passed instance is not stored; the existing one is
    /// shared and its count raised.
    /// </summary>
    public THandle InjectInstance(TInterface instance, bool disposeRoot = true)
    {
        try
        {
            lock (_lockObject)
            {
                if (_instance == null || RefCount <= 0)
                {
                    _instance?.Dispose();
                    _instance = instance;
                    DisposeRoot = disposeRoot;
                    RefCount = 0;
                }

                RefCount++;
            }

            return CreateHandle();
        }
        catch (Exception ex)
        {
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "public THandle InjectInstance(TInterface instance, bool disposeRoot)");
            throw;
        }
    }

    private THandle CreateHandle()
    {
        try
        {
            THandle result = Activator.CreateInstance<THandle>();
            result.Instance = _instance;
            result.DisposeInstance = DisposeInstance;
            return result;
        }
        catch (Exception ex)
        {
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "private THandle CreateHandle()");
            throw;
        }
    }

    /// <summary>
    /// Acts on the calling thread's entries, so a handle must be released on the thread that
    /// obtained it. Example: two GetInstance calls leave a count of 2; the first release makes it
    /// 1, and the second makes it 0, disposes the instance and removes its entry.
    /// </summary>
    private void DisposeInstance()
    {
        try
        {
            lock (_lockObject)
            {
                RefCount--;
                // With DisposeRoot false the instance survives at count 0 until a later
                // GetInstance(true) or InjectInstance replaces it. An extra release drives the
                // count below zero and finds no instance to dispose.
                if (DisposeRoot && RefCount <= 0)
                {
                    _instance?.Dispose();
                    _instance = default(TInterface);
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "private void DisposeInstance()");
            throw;
        }
    }

    /// <summary>
    /// False for a kept instance whose count has dropped to 0, even though GetInstance(false) would
    /// reuse that instance.
    /// </summary>
    public bool HasInstance
    {
        get
        {
            try
            {
                lock (_lockObject)
                {
                    return _instance != null && RefCount > 0;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.DisposableSingletonHolder`3", "public bool HasInstance");
                throw;
            }
        }
    }
}
