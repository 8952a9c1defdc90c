/*
 * Builds frame-cache loaders and mesh sprites in code, moves time on with Run, and checks which
 * frame, texture coordinates and material each sprite ends up with. Loader fills the shared frame
 * cache from sheet names. Sprite makes a sprite object that names its first frame. Downloads go to
 * a local listener whose handler records every requested path, so a test can count how many
 * requests a sprite made.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Job 7: atlas frames from the frame cache shown, animated and replaced by a download.</summary>
public class SpriteTests : GameTest
{
	[Fact]
	public void AtlasFramesAreShownAnimatedAndReplacedByDownload()
	{
		// fx_none has no sheet file, so it only logs a warning, and fx_star's frames are still
		// cached.
		Loader("fx_none", "fx_star");
		Add<ObjectPool>();
		var cache = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();

		var still = Sprite<VALVIVEXSprite>("star1_0002.png");
		var missing = Sprite<VALVIVEXSprite>("star9.png");
		var star = Sprite<VALVIVEXSprite>(null);
		star.gameObject.AddComponent<FxStar>(); // 6 frames, 0.07 s each, then pooled
		// At 0.07 s a frame, 0.2 s falls inside the third frame (0.14 to 0.21 s), so the star
		// shows star1_0002.
		Run(0.2f);
		Assert.Equal(new Vector2(0.25f, 1f), still.mesh.uv[0]); // frame x 128 of the 512 wide sheet
		Assert.Same(VALVIVEXMaterialCache.sharedMaterialCache().getMaterial("fx_star"), still.renderer.material);
		Assert.Contains("Warning: File fx_none.txt is not found in Asset/Resources/", EngineLoop.Log);	// a missing sheet is passed over
		Assert.Null(missing.currentFrame);
		Assert.Contains("Warning: SpriteFrameCache : Sprite Frame star9.png is not cache yet.", EngineLoop.Log);
		Assert.Same(cache.getSpriteFrame("star1_0002.png"), star.currentFrame);
		// After 0.6 s in all, the six frames (0.42 s) are over: the last frame, star1_0005, stays
		// and the object is switched off.
		Run(0.4f);
		Assert.Same(cache.getSpriteFrame("star1_0005.png"), star.currentFrame);
		Assert.False(star.gameObject.active);

		var requests = new List<string>();
		string url;
		using (Listen(c =>
		{
			// The lock guards the list, because the handler can run on the listener's thread while
			// the test reads the list.
			lock (requests) requests.Add(c.Request.Url.AbsolutePath);
			c.Response.OutputStream.Write(new byte[] { 137, 80, 78, 71 }, 0, 4);
		}, out url))
		{
			var photo = Sprite<VALVIVEXSpriteAsyn>("star1_0000.png");
			photo.urlString = url + "face.png";
			Run(0.1f);
			Assert.Equal(new[] { "/face.png" }, requests);
			Assert.Contains("Log: response Pic", EngineLoop.Log);
			// The downloaded picture gets a material of its own instead of the sheet's shared one.
			Assert.NotSame(still.renderer.material, photo.renderer.material);
			Assert.Equal(new Vector2(1f, 1f), photo.mesh.uv[1]); // whole picture
			photo.setURL("star1_0003.png"); // a cached frame name: no download
			Run(0.1f);
			Assert.Same(cache.getSpriteFrame("star1_0003.png"), photo.currentFrame);
			// There is still one request, because the cached name was taken from the frame cache.
			Assert.Single(requests);
		}
	}

	[Fact]
	public void ASheetListedTwiceIsCachedOnce()
	{
		// Duplicates inside one list and across two loaders must leave a single cached frame
		// object, which the check below compares by reference.
		Loader("fx_star", "fx_star");
		Loader("fx_star");
		var still = Sprite<VALVIVEXSprite>("star1_0002.png");
		Run(0.1f);
		Assert.Same(VALVIVEXSpriteFrameCache.sharedSpriteFrameCache().getSpriteFrame("star1_0002.png"), still.currentFrame);
	}

	[Fact]
	public void ADownloadedPictureKeepsItsMeshAndWholeTexture()
	{
		Loader("fx_star");
		string url;
		using (Listen(c => c.Response.OutputStream.Write(new byte[] { 137, 80, 78, 71 }, 0, 4), out url))
		{
			var photo = Sprite<VALVIVEXSpriteAsyn>(null);  // no placeholder frame
			photo.urlString = "star1_0003.png";
			Run(0.1f);
			photo.setURL(url + "face.png");
			Run(0.1f);
			// The sprite keeps drawing with the same mesh after the download, so the opacity
			// change below reaches the mesh that is shown.
			Assert.Same(photo.mesh, photo.GetComponent<MeshFilter>().mesh);
			photo.opacity = 0.5f;
			Run(0.1f);
			Assert.Equal(new Vector2(1f, 1f), photo.mesh.uv[1]);
			Assert.Equal(0.5f, photo.mesh.colors[0].a);
		}
	}

	static void Loader(params string[] sheets)
	{
		var loader = new GameObject("loader");
		// The object is off while the sheet list is set, and Unity holds back the loader's
		// start-up code until activation, so that code already sees the list.
		loader.SetActive(false);
		loader.AddComponent<VALVIVEXSpriteFrameCacheLoader>().preloadSpriteSheetFilename = sheets;
		loader.SetActive(true);
	}

	static T Sprite<T>(string frame) where T : VALVIVEXSprite
	{
		var go = new GameObject(typeof(T).Name);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		var sprite = go.AddComponent<T>();
		sprite.inspectorFramename = frame;
		return sprite;
	}
}
