/*
 * Shared networking contracts: packets serialize through SNetReader and SNetWriter and carry a
 * ushort protocol id and a crypt choice. Session events reach handlers as delegates keyed by a
 * long session key.
 */
using System;


namespace SNetwork
{
	public delegate void UpdateDelegate 	();

	public enum EventType
	{
		CLOSE, ACCEPT, CONNECT, RECV, EXCEPTION
	};

	public enum CryptType
	{
		None,
		XOR,
		AES
	};

	public enum CloseType
	{
		NORMAL, TIMEOUT
	}

	public interface INetEvent
	{
		EventType GetEventType();
	};

	public interface INetSerialize
	{
		void Read(SNetReader Reader);
		void Write(SNetWriter Writer);
	}

	/// <summary>
	/// Protocol ids in the Packet_* enums run from 0 to 4107, which fits the ushort that
	/// GetProtocol returns.
	/// </summary>
	public interface INetPacket : INetSerialize
	{
		CryptType GetCrypt();
		ushort GetProtocol();
	};

	public delegate void AcceptSessionDelegate 	(long SessionKey);
	public delegate void ConnectSessionDelegate	(long SessionKey, bool Result);
	public delegate void ExceptionSessionDelegate	(long SessionKey, Exception e);

	public delegate void RecvSessionDelegate 	(long SessionKey, byte[] Packet);
	public delegate void CloseSessionDelegate	(long SessionKey, CloseType Type);
}
