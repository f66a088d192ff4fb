/*
 * Keeps an operation's status state machine, guarded by locking on the instance. Queue moves
 * Pending to Queued, Start moves Queued to Running, and Complete or Fail end a Running operation;
 * Cancel affects only a Queued one. Starting a canceled operation raises Cancelled and returns
 * false, so the executor skips it. The Completed, Failed and Cancelled handler lists are updated
 * through lock-free compare-and-swap loops. Subclasses supply Type.
 */
using System;
using System.Threading;

namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
	abstract class OperationBase : IOperation
	{
		private OperationStatus _status;
		private Exception _exception;
		/// <summary>
		/// When set, Fail ends the operation as Completed and raises Completed instead of Failed,
		/// leaving Exception unset.
		/// </summary>
		private bool _ignoreFailure;
		private EventHandler _completedHandler;
		private EventHandler _failedHandler;
		private EventHandler _canceledHandler;

		public abstract OperationType Type { get; }

		public OperationStatus Status
		{
			get { return _status; }
			protected set { _status = value; }
		}

		public Exception Exception
		{
			get { return _exception; }
			private set { _exception = value; }
		}

		public bool IgnoreFailure
		{
			get { return _ignoreFailure; }
			set { _ignoreFailure = value; }
		}

		public void Queue()
		{
			lock (this)
			{
				if (Status != OperationStatus.Pending)
				{
					throw new InvalidOperationException(string.Format("Attempted to queue an operation with a status of {0}.", Status));
				}
				Status = OperationStatus.Queued;
			}
		}

		/// <summary>
		/// Returns true only on the move from Queued to Running; a Canceled operation stays
		/// Canceled, raises Cancelled while the lock is held, and returns false. Any other status
		/// throws, so a second Start on the same operation fails.
		/// </summary>
		public bool Start()
		{
			lock (this)
			{
				if (Status != OperationStatus.Queued && Status != OperationStatus.Canceled)
				{
					throw new InvalidOperationException(string.Format("Attempted to start an operation with a status of {0}.", Status));
				}

				if (Status == OperationStatus.Queued)
				{
					Status = OperationStatus.Running;
				}

				if (Status == OperationStatus.Canceled)
				{
					_canceledHandler?.Invoke(this, null);
				}

				return Status == OperationStatus.Running;
			}
		}

		public event EventHandler Completed
		{
			// Retries Delegate.Combine until no other thread has replaced the handler list between
			// the read and the write; the Failed and Cancelled events use the same loop.
			add
			{
				var handler = _completedHandler;
				while (true)
				{
					var comparand = handler;
					var combination = (EventHandler) Delegate.Combine(comparand, value);
					// CompareExchange returns the value it found; if that differs from comparand,
					// another thread changed the field and the loop retries from that value.
					handler = Interlocked.CompareExchange(ref _completedHandler, combination, comparand);
					if (ReferenceEquals(handler, comparand))
					{
						break;
					}
				}
			}
			remove
			{
				var handler = _completedHandler;
				while (true)
				{
					var comparand = handler;
					var combination = (EventHandler)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange(ref _completedHandler, combination, comparand);
					if (ReferenceEquals(handler, comparand))
					{
						break;
					}
				}
			}
		}

		public void Complete()
		{
			lock (this)
			{
				if (Status != OperationStatus.Running)
				{
					throw new InvalidOperationException(string.Format("Attempted to complete an operation with a status of {0}.", Status));
				}
				Status = OperationStatus.Completed;
			}
			// Handlers run after the lock is released, so other threads calling Queue, Start or
			// Cancel are not blocked while they run.
			_completedHandler?.Invoke(this, null);
		}

		public event EventHandler Failed
		{
			add
			{
				var handler = _failedHandler;
				while (true)
				{
					var comparand = handler;
					var combination = (EventHandler)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange(ref _failedHandler, combination, comparand);
					if (ReferenceEquals(handler, comparand))
					{
						break;
					}
				}
			}
			remove
			{
				var handler = _failedHandler;
				while (true)
				{
					var comparand = handler;
					var combination = (EventHandler)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange(ref _failedHandler, combination, comparand);
					if (ReferenceEquals(handler, comparand))
					{
						break;
					}
				}
			}
		}

		public void Fail(Exception e)
		{
			lock (this)
			{
				if (Status != OperationStatus.Running)
				{
					throw new InvalidOperationException(string.Format("Attempted to fail an operation with a status of {0}.", Status));
				}
				// Example: with IgnoreFailure true, a thrown exception still ends in Completed and
				// raises the Completed event.
				Status = IgnoreFailure ? OperationStatus.Completed : OperationStatus.Failed;
			}

			if (Status == OperationStatus.Completed)
			{
				_completedHandler?.Invoke(this, null);
			}
			else
			{
				// The exception is stored only for a real failure, before Failed handlers run, so
				// they can read it.
				Exception = e;
				_failedHandler?.Invoke(this, null);
			}
		}

		public event EventHandler Cancelled
		{
			add
			{
				var handler = _canceledHandler;
				while (true)
				{
					var comparand = handler;
					var combination = (EventHandler)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange(ref _canceledHandler, combination, comparand);
					if (ReferenceEquals(handler, comparand))
					{
						break;
					}
				}
			}
			remove
			{
				var handler = _canceledHandler;
				while (true)
				{
					var comparand = handler;
					var combination = (EventHandler)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange(ref _canceledHandler, combination, comparand);
					if (ReferenceEquals(handler, comparand))
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Pending, Running or finished operations are left as they are, so a running operation is
		/// not stopped here; subclasses may extend this.
		/// </summary>
		public virtual void Cancel()
		{
			lock (this)
			{
				if (Status == OperationStatus.Queued)
				{
					Status = OperationStatus.Canceled;
				}
			}
		}
	}
}
