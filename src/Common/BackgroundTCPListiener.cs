/*
 * Runs a blocking TCP listener on a fixed port on every IPv4 interface and keeps at most one
 * accepted connection at a time, because each pass closes the previous connection before accepting
 * again. Start runs the accept loop on the calling thread. Stop, called from another thread, sets
 * the exit flag and closes both sockets while holding the lock on this instance. Closing the
 * server socket makes the pending Accept throw, so the loop can see the flag. The same lock guards
 * every swap of the current connection.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace PublicLibrary.Common;

public class BackgroundTCPListiener
{
	/// <summary>
	/// Set only by Stop; both loops in Start end once it is true.
	/// </summary>
	private bool isExit = false;
	private Socket? serverSocket;
	private Socket? socketChannelCur;

	public void Stop()
	{
		lock (this)
		{
			Log.Info("BackgroundTCPListiener invok method Stop().");
			this.isExit = true;
			CloseConnectedSocket();
			CloseSocket();
		}
	}

	/// <summary>
	/// Shutdown, close and dispose are each tried separately, so a failure in one still lets the
	/// next run and the field is still cleared.
	/// </summary>
	private void CloseConnectedSocket()
	{
		if (this.socketChannelCur != null)
		{
			Log.Info("BackgroundTCPListiener close socketChannelCur: " + this.socketChannelCur?.ToString());
			try
			{
				this.socketChannelCur.Shutdown(SocketShutdown.Both);
			}
			catch (Exception err)
			{
				Log.Error("socketChannelCur shutdown socket:" + err.Message);
			}
			try
			{
				this.socketChannelCur.Close();
			}
			catch (Exception err)
			{
				Log.Error("socketChannelCur close socket:" + err.Message);
			}
			try
			{
				this.socketChannelCur.Dispose();
			}
			catch (Exception err)
			{
				Log.Error("socketChannelCur dispose socket:" + err.Message);
			}
			this.socketChannelCur = null;
		}
	}

	private void CloseSocket()
	{
		if (this.serverSocket != null)
		{
			Log.Info("BackgroundTCPListiener close serverSocket: " + this.serverSocket?.ToString());
			try
			{
				this.serverSocket.Shutdown(SocketShutdown.Both);
			}
			catch (Exception) { }
			try
			{
				this.serverSocket.Close();
			}
			catch (Exception err)
			{
				Log.Error("BackgroundTCPListiener close socket:" + err.Message);
			}
			this.serverSocket = null;
		}
	}

	public void Start()
	{
		while (!this.isExit)
		{
			try
			{
				this.serverSocket = new Socket(AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, ProtocolType.Tcp);
				IPEndPoint ipAdr = new IPEndPoint(IPAddress.Any, Constants.DEFAULT_BACKGROUND_LISTENER_TCP_PORT);
				this.serverSocket.Bind(ipAdr);
				// Allows up to 100 pending connections in the backlog.
				this.serverSocket.Listen(100);
				while (!this.isExit)
				{
					lock (this)
					{
						CloseConnectedSocket();
					}
					try
					{
						Log.Info("BackgroundTCPListiener is accepting...");
						// Blocks until a client connects. After Stop closes serverSocket this call
						// throws; the empty catch swallows it and the inner loop ends on the flag.
						Socket accepted = this.serverSocket.Accept();
						lock (this)
						{
							// A connection accepted while Stop ran is closed rather than kept.
							this.socketChannelCur = accepted;
							if (this.isExit)
							{
								CloseConnectedSocket();
							}
						}
						Log.Info("New TCP connect coming: " + this.socketChannelCur?.ToString());
					}
					catch (Exception) { }
				}//while (!this.isExit)
			}
			catch (Exception err)
			{
				// Reached when creating, binding or listening fails, for example when the port is
				// taken. The listener then stops for good instead of retrying.
				Log.Error("BackgroundTCPListiener bind [" + Constants.DEFAULT_BACKGROUND_LISTENER_TCP_PORT + "]: " + err.Message);
				Stop();
				break;
			}
		}//while (!this.isExit)
		Log.Error("BackgroundTCPListiener exit.");
	}
}
