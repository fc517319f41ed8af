/*
 * Checks the boot path that fetches the character art. A scene holding LoadAsset and its loading
 * text runs until the title is both asked for and active. Then it checks the twenty textures, the
 * loading messages and the single title request, and a MyBehaviour made afterwards must draw from
 * those same textures. Without the asset object, the character art falls back to a shop
 * placeholder. An unknown bundle must finish, log its failure and leave the asset null, and the
 * tests that download set http_proxy to the local server and clear it in finally.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : GameTest
{
	/// <summary>The first scene's objects: "AssetCharacter" with LoadAsset, and its loading text.</summary>
	static LoadAsset BootScene()
	{
		var canvas = Obj("Canvas");
		var loading = Obj("loading", canvas.transform);
		var text = Obj("Text", loading.transform, typeof(Text));
		var asset = new GameObject("AssetCharacter");
		var la = asset.AddComponent<LoadAsset>();
		la.m_loading = loading;
		return la;
	}

	[Fact]
	public void BootLoadsTheTwentyCharacterTexturesFromTheAssetHostThenAsksForTheTitle()
	{
		Environment.SetEnvironmentVariable("http_proxy", ServerUrl);
		try
		{
			var la = BootScene();
			var text = la.m_loading.GetComponentInChildren<Text>();
			var shown = new List<string>();
			bool loadedWhenTitleAsked = false;
			Assert.True(Engine.RunUntil(() =>
			{
				// Records a text only when it differs from the last one recorded, so the list
				// holds the sequence of messages rather than one entry per frame.
				if (text && (shown.Count == 0 || shown[^1] != text.text)) shown.Add(text.text);
				// Rechecked on each frame after the title request until all textures are present;
				// once true it stays true.
				if (Requested("title") && !loadedWhenTitleAsked) loadedWhenTitleAsked = la.m_Texture.All(t => t != null);
				return Requested("title") && SceneManager().name == "title";
			}, 2000));

			Assert.Equal(20, la.m_Texture.Length);
			Assert.All(la.m_Texture, t => Assert.NotNull(t));
			Assert.Equal("a_07", la.m_Texture[7].name);
			Assert.True(loadedWhenTitleAsked);
			Assert.Contains(shown, s => s.EndsWith(".000"));
			Assert.Equal("end", shown.Last(s => s.Length > 0));
			Assert.Single(Engine.ScenesRequested, "title");

			// the character art is then drawn from those textures, across the scene change
			Assert.True(la);
			var shop = new GameObject("shop").AddComponent<MyBehaviour>();
			Assert.Same(la.m_Texture[3], shop.GetCharacterTexture(3).texture);
		}
		finally { Environment.SetEnvironmentVariable("http_proxy", null); }
	}

	static UnityEngine.SceneManagement.Scene SceneManager() => UnityEngine.SceneManagement.SceneManager.GetActiveScene();

	[Fact]
	public void WithoutTheAssetObjectTheCharacterArtIsTheShopPlaceholder()
	{
		var shop = new GameObject("shop").AddComponent<MyBehaviour>();
		Assert.Equal("shop_chara00", shop.GetCharacterTexture(3).texture.name);
	}

	[Fact]
	public void AnUnknownBundleIsLoggedAndLeavesTheAssetNull()
	{
		Environment.SetEnvironmentVariable("http_proxy", ServerUrl);
		try
		{
			AssetBundles.AssetBundleManager.BaseDownloadingURL = "http://assets.example/gacha/";
			var asset = new GameObject("AssetCharacter").AddComponent<MyBehaviour>();
			asset.StartCoroutine(AssetBundles.AssetBundleManager.Initialize());
			var op = AssetBundles.AssetBundleManager.LoadAssetAsync("nothing", "a_00", typeof(Texture2D));
			asset.StartCoroutine(op);
			Assert.True(Engine.RunUntil(() => op.IsDone(), 500));
			Assert.Null(op.GetAsset<Texture2D>());
			Assert.Contains(Engine.Log, l => l.StartsWith("Error: Failed downloading bundle nothing"));
		}
		finally { Environment.SetEnvironmentVariable("http_proxy", null); }
	}
}
