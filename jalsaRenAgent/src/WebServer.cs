using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using jalsaRen.Core;
using jalsaRen.Core.Threading;
namespace jalsaRen.Applications.Agent {
	public class WebServer {
		
		public WebServer(ManualResetEvent eStopThread) {
			this.eStopThread= eStopThread;
		}

		private ManualResetEvent eStopThread;

		/// <summary>
		/// Shared progress state, written and read by other threads without any locking here.
		/// </summary>
		public static string SynchronizationProgress= null;

		public static int SychronizationCurrentItem=0;

		public static int SynchronizationTotalItems=0;

		public static bool DataChanged=false;

		/// <summary>
		/// Cleared only by Listen after the listener stops. Reclaim exits on its next check.
		/// </summary>
		static bool ContinueReclaim= true;

		private static ArrayList ClientSockets;

		private static jalsaRen.Core.Threading.Thread ThreadReclaim;

		private static int _Port = 5051;

		public static int Port {
			get {
				return _Port;
			}
		}
		/// <summary>
		/// Listens for connections from TCP network clients.
		/// </summary>
		public void Listen() {
			// Allocate the array list of ClientHandler.
			ClientSockets= new ArrayList();
			// Start the clean-up thread that removes handlers of
			// disconnected clients.
			ThreadReclaim= new jalsaRen.Core.Threading.Thread(new ThreadStart(Reclaim));
			ThreadReclaim.Name= "Reclaiming thread";
			ThreadReclaim.Start();
			// Create listener for new connections.
			TcpListener tcpListener = CreateListener();
			// Run until we're asked to stop.
			while (eStopThread.WaitOne(0, true) == false) {
				// OK, manually check to see if any clients are pending. This is
				// to allow me to break out of the loop and shut down properly.
				// If we did a blocking Accept() here, we'd never return until
				// a connection was made.
				if (tcpListener.Pending() == false) {
					// At present, no connections are pending, so sleep this
					// thread to release the processor.
					System.Threading.Thread.Sleep(50);
				} else {
					// Accept() will block until a client connects
					Socket handleSocket = tcpListener.AcceptSocket();
					if (handleSocket.Connected) {
						// We have to start a new thread for each connection.
						// This is the only way to ensure full concurrency.
						if(!(handleSocket.RemoteEndPoint is IPEndPoint)) {
							handleSocket.Close();
							// A non-IP remote endpoint ends Listen entirely. The reclaim thread is
							// then not told to stop, and the listener is not stopped.
							return;
						}
						// Only connections whose remote address string matches the loopback
						// address from settings are kept. Any other client is closed, and Listen
						// goes on accepting.
						if (((IPEndPoint)handleSocket.RemoteEndPoint).Address.ToString()!= ApplicationSettings.LoopbackAddress) {
							handleSocket.Close();
							continue;
						}
						// Add a new ClientHandler thread in the array.
						// Properly synchronized.
						int i;
						// Add and Start happen under the same lock Reclaim takes, so Reclaim never
						// sees a handler before it has been started.
						lock (ClientSockets.SyncRoot) {
							i= ClientSockets.Add(new ClientHandler(handleSocket));
							((ClientHandler)ClientSockets[i]).Start();
						}
					}
				}
			}
			// The user has asked us to stop listening for new connections,
			// so call the Stop() method of the underlying listening object.
			tcpListener.Stop();
			// Tell the reclaim thread to stop.
			ContinueReclaim= false;
			// Wait for the reclaim thread to finish.
			ThreadReclaim.Join();
		}

		private TcpListener CreateListener() {
			// Tries to bind up to three times. After a failed bind the configured port is replaced
			// with a dynamic one and the next attempt uses it. The third failure rethrows, so this
			// never returns null.
			for (int i= 1; i<= 3; i++) {
				try {
					// Re-read on every attempt so that the port chosen after a failure takes
					// effect.
					_Port= Convert.ToInt32(ApplicationSettings.WebServerPort) ;
					TcpListener tcpListener= new	TcpListener(IPAddress.Parse(ApplicationSettings.LoopbackAddress), Port);
					// Start listening at the specified port
					tcpListener.Start();
					return tcpListener;
				} catch(SocketException x) {
					if (i== 3) throw x;
					ApplicationSettings.WebServerPort= ApplicationSettings.GetDynamicPort();
				}
			}
			return null;
		}

		/// <summary>
		/// The Reclaim method is executed by a thread whose only purpose is to
		/// reclaim resources for disconnected clients. It checks each
		/// ClientHandler and removes those that are no longer alive
		/// from the array list.
		/// </summary>
		private static void Reclaim() {
			while (ContinueReclaim) {
				int i;
				Object objClientHandler;
				// Again, since we're accessing a shared data member, 
				// so we have lock first.
				lock (ClientSockets.SyncRoot) {
					// We can't use a normal enumerator because we remove
					// elements from the list as we go, so use a for loop.
					for (i= ClientSockets.Count - 1; i>= 0; i--) {
						objClientHandler= ClientSockets[i];
						if (((ClientHandler)objClientHandler).Alive == false) 
							ClientSockets.Remove(objClientHandler);
					}
				}
				// Sweeps about five times a second. Stopping can take up to one sweep plus one
				// sleep before Join returns.
				System.Threading.Thread.Sleep(200);
			}
		}
	}
}
