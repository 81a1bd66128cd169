using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using LitJson;
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Counts the oncomplete messages an iTween sends it.</summary>
	public class TweenDoneReceiver : MonoBehaviour
	{
		public int done;

		void OnTweenDone() { ++done; }
	}

	[Collection("Engine")]
	public class PluginTests
	{
		static void RunFrames(int count)
		{
			for (int i = 0; i < count; ++i)
				Engine.Frame();
		}

		static GameObject MakePrefab(string name)
		{
			Engine.CreatingAssets = true;
			try
			{
				return new GameObject(name);
			}
			finally
			{
				Engine.CreatingAssets = false;
			}
		}

		[Fact]
		public void SpawnPoolReusesADespawnedInstance()
		{
			Engine.Reset();
			SpawnPool pool = PoolManager.Pools.Create("Item");
			pool.prefabs["Coin"] = MakePrefab("Coin").transform;

			Transform first = PoolManager.Pools["Item"].Spawn("Coin", new Vector3(1, 2, 3), Quaternion.identity);
			Assert.True(first.gameObject.activeInHierarchy);
			Assert.Equal(pool.transform, first.parent);
			Assert.Equal(new Vector3(1, 2, 3), first.position);

			pool.Despawn(first);
			Assert.False(first.gameObject.activeSelf);
			Assert.False(pool.IsSpawned(first));

			Transform second = pool.Spawn("Coin", new Vector3(5, 0, 0), Quaternion.identity);
			Assert.Same(first, second);
			Assert.True(second.gameObject.activeInHierarchy);
			Assert.Equal(new Vector3(5, 0, 0), second.position);
			Assert.True(pool.IsSpawned(second));
		}

		[Fact]
		public void SpawnPoolDespawnsAfterTheDelay()
		{
			Engine.Reset();
			SpawnPool pool = PoolManager.Pools.Create("FX");
			Transform fx = pool.Spawn(MakePrefab("Spark").transform, Vector3.zero, Quaternion.identity);

			pool.Despawn(fx, 0.5f);
			RunFrames(10);
			Assert.True(pool.IsSpawned(fx));
			RunFrames(10);
			Assert.False(pool.IsSpawned(fx));
			Assert.False(fx.gameObject.activeSelf);
		}

		[Fact]
		public void ITweenMoveReachesItsTarget()
		{
			Engine.Reset();
			GameObject camera = new GameObject("Camera");

			iTween.MoveTo(camera, new Vector3(4, 1, -2), 0.5f);
			RunFrames(5);
			Assert.InRange(camera.transform.position.x, 0.1f, 3.9f);
			RunFrames(15);

			Assert.Equal(new Vector3(4, 1, -2), camera.transform.position);
			Assert.Empty(camera.GetComponents<iTween>());
		}

		[Fact]
		public void ITweenFadeCallsBackWhenDone()
		{
			Engine.Reset();
			GameObject shield = new GameObject("Shield", typeof(MeshRenderer));
			TweenDoneReceiver receiver = new GameObject("Control").AddComponent<TweenDoneReceiver>();

			iTween.FadeTo(shield, iTween.Hash("alpha", 0.0f, "time", 0.2f, "oncompletetarget", receiver.gameObject, "oncomplete", "OnTweenDone"));
			RunFrames(10);

			Assert.Equal(0.0f, shield.GetComponent<Renderer>().material.color.a);
			Assert.Equal(1, receiver.done);
		}

		[Fact]
		public void LeanTweenPunchScaleSwellsAndSettlesBack()
		{
			Engine.Reset();
			GameObject mark = new GameObject("Mark");

			LeanTween.scale(mark, new Vector3(0.16f, 0.16f, 1.0f), 0.5f).setEase(LeanTweenType.punch);
			Assert.True(LeanTween.isTweening(mark));
			float largest = 0.0f;
			for (int i = 0; i < 20; ++i)
			{
				Engine.Frame();
				largest = Mathf.Max(largest, mark.transform.localScale.x);
			}

			Assert.InRange(largest, 1.1f, 1.17f);
			Assert.Equal(Vector3.one, mark.transform.localScale);
			Assert.False(LeanTween.isTweening(mark));
		}

		[Fact]
		public void MiniJsonRoundTripsANestedObject()
		{
			Dictionary<string, object> log = new Dictionary<string, object>
			{
				{ "Now", "2015-03-01 09:30:00:00" },
				{ "MyUserLevel", 12 },
				{ "rate", 0.25 },
				{ "push", true },
				{ "none", null },
				{ "user", new Dictionary<string, object> { { "name", "펭귄 \"runner\"" }, { "friends", new List<object> { 1L, "two", false } } } },
			};

			object back = MiniJSON.Json.Deserialize(MiniJSON.Json.Serialize(log));

			Dictionary<string, object> dict = Assert.IsType<Dictionary<string, object>>(back);
			Assert.Equal("2015-03-01 09:30:00:00", dict["Now"]);
			Assert.Equal(12L, dict["MyUserLevel"]);
			Assert.Equal(0.25, dict["rate"]);
			Assert.Equal(true, dict["push"]);
			Assert.Null(dict["none"]);
			Dictionary<string, object> user = (Dictionary<string, object>)dict["user"];
			Assert.Equal("펭귄 \"runner\"", user["name"]);
			Assert.Equal(new List<object> { 1L, "two", false }, (List<object>)user["friends"]);
			Assert.Null(MiniJSON.Json.Deserialize("{not json"));
		}

		[Fact]
		public void LitJsonWriterWritesThePurchasesAndTheResult()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter writer = new JsonWriter(sb);
			writer.WriteArrayStart();
			foreach (string product in new[] { "gem_10", "gem_\"50\"" })
			{
				writer.WriteObjectStart();
				writer.WritePropertyName("tid");
				writer.Write("1001");
				writer.WritePropertyName("productId");
				writer.Write(product);
				writer.WritePropertyName("receiptData");
				writer.Write((string)null);
				writer.WriteObjectEnd();
			}
			writer.WriteArrayEnd();

			JsonWriter result = new JsonWriter();
			result.WriteObjectStart();
			result.WritePropertyName("code");
			result.Write(0);
			result.WritePropertyName("msg");
			result.Write("Success");
			result.WriteObjectEnd();

			using (JsonDocument doc = JsonDocument.Parse(sb.ToString()))
			{
				Assert.Equal(2, doc.RootElement.GetArrayLength());
				Assert.Equal("gem_\"50\"", doc.RootElement[1].GetProperty("productId").GetString());
				Assert.Equal(JsonValueKind.Null, doc.RootElement[0].GetProperty("receiptData").ValueKind);
			}
			Assert.Equal("{\"code\":0,\"msg\":\"Success\"}", result.ToString());
			Assert.Throws<System.InvalidOperationException>(() => new JsonWriter().WriteObjectEnd());
		}
	}
}
