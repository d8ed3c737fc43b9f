using UnityEngine;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Collections;
using Prime31;
using System.Collections.Generic;

public class TestNodejs2 : MonoBehaviour {

	/// <summary>
	/// Holds either a raw line read from the server or a table to send; each constructor sets only
	/// its own field.
	/// </summary>
	public class NodeMsg
	{
		public string msg;
		public Hashtable dataArray;
		public NodeMsg(string data)
		{
			msg = data;
		}
		public NodeMsg(Hashtable data)
		{
			dataArray = data;
		}
		public static NodeMsg ReadFromStream()
		{
			// Reads one newline-terminated line and blocks until it arrives; the receive loop
			// depends on that block instead of spinning.
			if (stream != null && stream.CanRead)
			{
				if(reader != null)
					return new NodeMsg(reader.ReadLine());
			}
			return null;
		}
		public void WriteToStream(Hashtable sendData)
		{
			writer.WriteLine(Json.encode(sendData));
			writer.Flush();
		}
		public void WriteToStream(string sendData)
		{
			writer.WriteLine(sendData);
			writer.Flush();
		}
	}

	static TcpClient client = null;
	static Thread networkThread = null;
	static StreamReader reader = null;
	static StreamWriter writer = null;
	static System.IO.Stream stream;
	/// <summary>
	/// Shared between the receive thread and the main thread, so every access goes through a lock
	/// on this queue.
	/// </summary>
	static Queue<NodeMsg> messageQueue = new Queue<NodeMsg>();

	void Awake() {
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () {
		StartServer();
	}

	/// <summary>
	/// The connection ends with this object: shut down, the reader's blocked read gives no line,
	/// so its thread ends; a later StartServer connects again.
	/// </summary>
	void OnDestroy () {
		if (client == null)
			return;
		Thread thread = networkThread;
		client.Client.Shutdown(SocketShutdown.Both);
		if (thread != null)
			thread.Join();
		client.Close();
		client = null;
	}
	
	// Update is called once per frame
	void Update () {
		ProcessNodeMsg();

		if (Input.GetKeyDown(KeyCode.D))
			Send();
	}

	static void StartServer()
	{
		//Initialize networkThread
		if (networkThread != null)
			return;

		// Connecting runs on the calling thread, so a slow or refused connection stalls or throws
		// before the receive thread exists.
		Connect();
		networkThread = new Thread(new ThreadStart(delegate {
			// The loop ends when the connection is closed: the read then gives no line.
			while(reader != null)
			{
				NodeMsg msg = NodeMsg.ReadFromStream();
				if (msg == null || msg.msg == null)
					break;
				AddItemToQueue(msg);
			}
			// Clears the field so a later StartServer call can start a new thread.
			lock (networkThread)
			{
				networkThread = null;
			}
		}));

		networkThread.Start();
	}

	static void Connect()
	{
		// Only a call with no connection open opens the socket; later calls reuse the same stream,
		// reader and writer.
		if (client == null)
		{
			string server = "crossover.example";
			int port = 8080;
			client = new TcpClient(server, port);
			
			stream = client.GetStream();
			writer = new StreamWriter(stream);
			reader = new StreamReader(stream);
		}
	}

	static void ProcessNodeMsg()
	{
		NodeMsg msg = GetItemFromQueue();
		if (msg == null)
			return;
		// Only one message is logged per frame, so a burst of replies drains over several frames.
		Utils.logObject(msg);
	}

	static void AddItemToQueue(TestNodejs2.NodeMsg item)
	{
		lock(messageQueue)
		{
			messageQueue.Enqueue(item);
		}
	}
	
	static NodeMsg GetItemFromQueue()
	{
		lock(messageQueue)
		{
			if(messageQueue.Count > 0)
			{
				return messageQueue.Dequeue();
			}
			return null;
		}
	}
	
	public static void Send()
	{
		Hashtable jsonData = new Hashtable();
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("uid", 71);
		data.Add("process", "first_connect");
		data.Add("money", 3000);
		data.Add("isim", "Jane Doe");
		data.Add("bundle", "com.example.drivelinecrossover");

		// The hash covers this exact encoded string; the server can only match it if the data is
		// encoded the same way on its side.
		string dataStr = Json.encode(data);
		jsonData.Add("data", data);
		jsonData.Add("hash", Custom.GetHashSha256(dataStr+ "HASH_SECRET_PLACEHOLDER"));
		
		NodeMsg msg = new NodeMsg(jsonData);
		msg.WriteToStream(jsonData);
		writer.Flush();
	}
}
