/*
 * Takes and releases named locks held by a remote lock service over TCP, with each instance
 * holding at most one lock request at a time. Lock names are braced upper-case GUIDs for file
 * rooms, binders and workpapers. Lock sends them as a comma-joined list followed by a fixed
 * 328-byte record of access, share access, owner and machine. Connections are shared by all
 * instances through static dictionaries keyed by server name and counted by reference. Lock adds a
 * reference, and a refused lock, a failed exchange or UnLock releases it, closing the socket when
 * the count reaches zero.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using System.Net.Sockets;

namespace Galdalin.CommonLibrary
{
  //*********************************************************************************************************
  // Resource Lock client component.  This component sends Job information to the Resource Locking Service.
  // This service will lock the requested jobs and prevent others from locking them.
  //*********************************************************************************************************
  public class ResourceLock : IDisposable
  {
    /// <summary>
    /// Command codes, each sent as a 4-byte UInt32 at the start of a request.
    /// </summary>
    private const int RESOURCELOCK_LOCK = 1;
    private const int RESOURCELOCK_UNLOCK = 2;
    private const int RESOURCELOCK_LOCKCOUNT = 3;
    private const int RESOURCELOCK_LOCKMULTIPLE = 4;
    private const int RESOURCELOCK_UNLOCKMULTIPLE = 5;

    /// <summary>
    /// Starts unlocked, so UnLock does nothing until a Lock call succeeds.
    /// </summary>
    public ResourceLock()
    {
      Locked = false;
      Computer = string.Empty;   
      Descriptions = new List<string>();
      Owner = string.Empty;// Tracks who is doing the locking
      OwnerComputer = string.Empty;
      Access = 0;               // Tracking back on who got what access level
      ShareAccess = 0;
      LockException = null;
    }

    public bool Locked { get; private set; }
    public string Computer { get; private set; }
    public List<string> Descriptions { get; private set; }
    /// <summary>
    /// After a refused Lock, these properties hold the current holder's values read from the reply,
    /// not the caller's.
    /// </summary>
    public string Owner { get; private set; }
    public string OwnerComputer { get; private set; }
    public int Access { get; private set; }
    public int ShareAccess { get; private set; }
    /// <summary>
    /// Set only by the catch in Lock and never reset by this class.
    /// </summary>
    public Exception LockException { get; private set; }

    //*********************************************************************************************************
    // Messages are made from the lock exception type, or from who has the lock.
    //*********************************************************************************************************
    public string Message
    {
      get
      {
        // A refused TCP connection means nothing accepted the connection at the service port. Any
        // other socket error gets a generic text. Every other case, including no exception at all,
        // describes the holder.
        if (LockException is SocketException && ((SocketException)LockException).SocketErrorCode == SocketError.ConnectionRefused)
        {
          return "The Synchronization Service program (PFXSYNPFTService.exe) is not running.  Please contact Northwind Suite Technical Support for assistance.";                    
        }
        else if (LockException is SocketException)
        {
          return "An unknown error has occurred locking this binder.";
        }
        else
        {
          // The bit with value 8 in the holder's Access selects the word synchronizing; e.g.
          // Access 9 gives 9 & 8 = 8, while Access 3 gives 0 and the word using.
          return Owner + " (on " + OwnerComputer + ") is currently " + ((Access & 8) == 8 ? "synchronizing" : "using") + " this binder. Please try again later.";
        }
      }
    }
    

    /// <summary>
    /// Shared by all instances and keyed by the computer passed to Lock: one open connection per
    /// server, and how many instances currently reference it.
    /// </summary>
    private static readonly Dictionary<string, SocketEx> Sockets = new Dictionary<string, SocketEx>();
    private static readonly Dictionary<string, int> LockCounts = new Dictionary<string, int>();

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private bool _disposed;
    /// <summary>
    /// Only the first Dispose(true) releases the lock through UnLock; a call with disposing false
    /// only marks the instance disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!_disposed)
      {
        if (disposing)
        {
          UnLock();
        }
        _disposed = true;
      }
    }

    /// <summary>
    /// The lock name is the two braced GUIDs joined with no separator, e.g. {AB…}{CD…}.
    /// </summary>
    public bool LockBinder(string computer, Guid fileRoom, Guid binder, string owner, ResourceLockAccess access, ResourceLockAccess shareAccess)
    {
      List<String> descriptions = new List<String>() { fileRoom.ToString("B").ToUpper() + binder.ToString("B").ToUpper() };
      return Lock(computer, descriptions, owner, (int)access, (int)shareAccess);
    }

    public bool LockBinder(string computer, Guid fileRoom, Guid binder, string owner, int access, int shareAccess)
    {
      List<String> descriptions = new List<String>() { fileRoom.ToString("B").ToUpper() + binder.ToString("B").ToUpper() };
      return Lock(computer, descriptions, owner, access, shareAccess);
    }

    /// <summary>
    /// Builds one name per binder under the same file room and sends them in a single request. GUID
    /// text has no commas, so the comma join stays unambiguous.
    /// </summary>
    public bool LockBinders(string computer, Guid fileRoom, List<Guid> binders, string owner, int access, int shareAccess)
    {
      List<String> descriptions = binders.Select(b => fileRoom.ToString("B").ToUpper() + b.ToString("B").ToUpper()).ToList();
      return Lock(computer, descriptions, owner, access, shareAccess);
    }

    public bool LockWorkpaper(string computer, Guid fileRoom, Guid binder, Guid workpaper, string owner, int access, int shareAccess)
    {
      List<String> descriptions = new List<String>() { fileRoom.ToString("B").ToUpper() + binder.ToString("B").ToUpper() + workpaper.ToString("B").ToUpper() };
      return Lock(computer, descriptions, owner, access, shareAccess);
    }

    public bool LockWorkpapers(string computer, Guid fileRoom, Guid binder, List<Guid> workpapers, string owner, int access, int shareAccess)
    {
      List<String> descriptions = workpapers.Select(w => fileRoom.ToString("B").ToUpper() + binder.ToString("B").ToUpper() + w.ToString("B").ToUpper()).ToList();
      return Lock(computer, descriptions, owner, access, shareAccess);
    }
    
    /// <summary>
    /// Returns Locked: true when granted, false when refused or on error. It also returns false at
    /// once if this instance already holds a lock, and then none of its state changes.
    /// </summary>
    public bool Lock(string computer, List<string> descriptions, string owner, int access, int shareAccess)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          if (Locked)
          {
            return false;
          }

          // These values are stored before connecting so that UnLock and CleanUpSocket later use
          // the same computer key and record.
          Computer = computer;
          Descriptions = descriptions;
          Access = access;
          ShareAccess = shareAccess;
          Owner = owner;
          OwnerComputer = Environment.MachineName;

          SocketEx socket;
          // The first use of a server opens the connection, sends a 268-byte opening buffer
          // starting with Int16 1, and registers a count of 1. Later calls reuse the connection
          // and add one to the count.
          if (!Sockets.ContainsKey(computer))
          {
            // port 6735
            socket = SocketEx.Connect(computer, 6735);

            // RESOURCELOCK_PROTOCOL - 2
            byte[] bufProtocol = new byte[268];
            BitConverter.GetBytes((Int16)1).CopyTo(bufProtocol, 0);

            socket.Send(bufProtocol, false, 90000);
            Sockets.Add(computer, socket);
            LockCounts.Add(computer, 1);
          }
          else
          {
            socket = Sockets[computer];
            LockCounts[computer]++;
          }

          try
          {
            // Every request sends the command code, then the comma-joined names, then the 328-byte
            // record.
            socket.Send(BitConverter.GetBytes((UInt32)RESOURCELOCK_LOCKMULTIPLE), false, 90000);
            socket.SendString(string.Join(",", Descriptions), false, 90000);

            // COMMAND - 4, XML_RESOURCELOCK 332 bytes
            byte[] bufLock = new byte[328];

            // XML_RESOURCELOCK.Access
            Array.Copy(BitConverter.GetBytes(Access), 0, bufLock, 0, 4);
            // XML_RESOURCELOCK.ShareAccess
            Array.Copy(BitConverter.GetBytes(ShareAccess), 0, bufLock, 4, 4);
            //  XML_RESOURCELOCK.Owner;               // Tracking back on who
            byte[] bufOwner = Encoding.UTF8.GetBytes(Owner + "\0");
            // Owner is written null-terminated at offset 8 and OwnerComputer at offset 264 (8 +
            // 256); the remaining bytes stay zero.
            Array.Copy(bufOwner, 0, bufLock, 8, bufOwner.Length);
            // XML_RESOURCELOCK.OwnerComputer;
            byte[] bufOwnerComputer = Encoding.UTF8.GetBytes(OwnerComputer + "\0");
            Array.Copy(bufOwnerComputer, 0, bufLock, 8 + 256, bufOwnerComputer.Length);

            socket.Send(bufLock, true, 90000);

            byte[] bufLocked = new byte[1];
            socket.Receive(ref bufLocked, true);
            // A nonzero reply byte means the lock was granted, and a granted lock keeps its
            // connection reference until UnLock.
            Locked = BitConverter.ToBoolean(bufLocked, 0);            

            if (!Locked)
            {
              // XML_RESOURCELOCK - 328 bytes
              socket.Receive(ref bufLock, -1, false, 90000);
              // A refusal is followed by the holder's record in the same layout. It overwrites
              // this instance's request values so that Message can name the holder.
              Access = BitConverter.ToInt32(bufLock, 0);
              ShareAccess = BitConverter.ToInt32(bufLock, 4);
              Owner = Encoding.UTF8.GetString(bufLock, 8, 256);
              // Each text field is cut at its first null byte; e.g. the bytes abc followed by
              // zeros give abc.
              Owner = Owner.Substring(0, Owner.IndexOf("\0"));          // Tracking back on who
              OwnerComputer = Encoding.UTF8.GetString(bufLock, 8 + 256, 60);
              OwnerComputer = OwnerComputer.Substring(0, OwnerComputer.IndexOf("\0"));

              // A refused lock is not held, so its connection reference is released at once.
              CleanUpSocket();
            }
          }
          catch
          {
            // Releases the reference taken above before rethrowing, so a failed exchange does not
            // leave the count raised.
            CleanUpSocket();
            throw;
          }
        }
        catch (Exception ex)
        {
          // Errors are traced and stored instead of thrown, so the caller sees only false and
          // LockException.
          GaldalinTrace.WriteException(ex);
          this.LockException = ex;
        }

        return Locked;
      }
    }

    /// <summary>
    /// Releases every name from the last successful Lock in one request, reads the one-byte reply
    /// and drops the connection reference.
    /// </summary>
    public void UnLock()
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          if (Locked && Sockets.ContainsKey(Computer))
          {
            var socket = Sockets[Computer];
            
            try
            {
              // Sends the same names and record layout that Lock sent, built from the current
              // property values.
              socket.Send(BitConverter.GetBytes((UInt32)RESOURCELOCK_UNLOCKMULTIPLE), false, 90000);

              socket.SendString(string.Join(",", Descriptions), false, 90000);

              // COMMAND - 4, XML_RESOURCELOCK 332 bytes
              byte[] bufUnLock = new byte[328];

              // XML_RESOURCELOCK.Access
              Array.Copy(BitConverter.GetBytes(Access), 0, bufUnLock, 0, 4);

              // XML_RESOURCELOCK.ShareAccess
              Array.Copy(BitConverter.GetBytes(ShareAccess), 0, bufUnLock, 4, 4);

              //  XML_RESOURCELOCK.Owner;               // Tracking back on who
              byte[] bufOwner = Encoding.UTF8.GetBytes(Owner + "\0");
              Array.Copy(bufOwner, 0, bufUnLock, 8, bufOwner.Length);

              // XML_RESOURCELOCK.OwnerComputer;
              byte[] bufOwnerComputer = Encoding.UTF8.GetBytes(OwnerComputer + "\0");
              Array.Copy(bufOwnerComputer, 0, bufUnLock, 8 + 256, bufOwnerComputer.Length);

              socket.Send(bufUnLock, true, 90000);

              byte[] bufUnLocked = new byte[1];
              socket.Receive(ref bufUnLocked, -1, false, 90000);
 
              CleanUpSocket();
            }
            catch
            {
              CleanUpSocket();
              throw;
            }      
          }
        }
        catch (Exception ex)
        {
          // Failures here are only traced; LockException is not set.
          GaldalinTrace.WriteException(ex);
        }

        // Locked is cleared even when sending failed, so a second UnLock or a Dispose sends
        // nothing.
        Locked = false;
      }
    }

    /// <summary>
    /// Builds the name the same way LockBinder does, so it matches the locked string.
    /// </summary>
    public void UnLockBinder(Guid fileRoom, Guid binder)
    {
      UnLock(fileRoom.ToString("B").ToUpper() + binder.ToString("B").ToUpper());
    }

    /// <summary>
    /// Releases one name with a single-unlock request. Locked, Descriptions and the connection
    /// count stay unchanged, so a later UnLock still sends the full list and releases the
    /// connection.
    /// </summary>
    public void UnLock(string description)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          if (Locked && Sockets.ContainsKey(Computer))
          {
            var socket = Sockets[Computer];            
            socket.Send(BitConverter.GetBytes((UInt32)RESOURCELOCK_UNLOCK), false, 90000);  
            socket.SendString(description, false, 90000);
            
            // COMMAND - 4, XML_RESOURCELOCK 332 bytes
            byte[] bufUnLock = new byte[328];

            // XML_RESOURCELOCK.Access
            Array.Copy(BitConverter.GetBytes(Access), 0, bufUnLock, 0, 4);

            // XML_RESOURCELOCK.ShareAccess
            Array.Copy(BitConverter.GetBytes(ShareAccess), 0, bufUnLock, 4, 4);

            //  XML_RESOURCELOCK.Owner;               // Tracking back on who
            byte[] bufOwner = Encoding.UTF8.GetBytes(Owner + "\0");
            Array.Copy(bufOwner, 0, bufUnLock, 8, bufOwner.Length);

            // XML_RESOURCELOCK.OwnerComputer;
            byte[] bufOwnerComputer = Encoding.UTF8.GetBytes(OwnerComputer + "\0");
            Array.Copy(bufOwnerComputer, 0, bufUnLock, 8 + 256, bufOwnerComputer.Length);

            socket.Send(bufUnLock, true, 90000);

            byte[] bufUnLocked = new byte[1];
            socket.Receive(ref bufUnLocked, -1, false, 90000);
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }        
      }     
    }

    /// <summary>
    /// Drops this instance's reference on the connection for Computer. At zero the socket is
    /// closed, disposed and both entries removed, so the next Lock to that server reconnects and
    /// sends the opening buffer again.
    /// </summary>
    private void CleanUpSocket()
    {
      if (LockCounts.ContainsKey(Computer))
      {
        LockCounts[Computer]--;
        if (LockCounts[Computer] == 0)
        {
          if (Sockets.ContainsKey(Computer))
          {
            Sockets[Computer].Close();
            Sockets[Computer].Dispose();
            Sockets.Remove(Computer);
          }

          LockCounts.Remove(Computer);
        }
      }

    }
  }
}
