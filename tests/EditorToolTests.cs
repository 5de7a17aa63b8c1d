/*
 * These tests drive the editor-side tools through the simulated Host: each one resets the Host,
 * builds objects with the Boot helpers, sets the tool's public fields and runs one or more frames.
 * The checks then look at PNG files written into a fresh folder from Game.newFolder, at components
 * that were removed, or at the text a TextMesh shows. readPNG is a minimal PNG decoder. It joins
 * the IDAT chunks, inflates them with ZLibStream and reorders rows so that index 0 is the
 * bottom-left pixel. That lets results be compared directly with Texture2D pixel order.
 */
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

public class EditorToolTests
{
	/// <summary>
	/// Each channel is exactly 0 or 1, so the colours survive the 8-bit PNG round trip unchanged
	/// (1f becomes 255, then 255/255f is 1 again) and Assert.Equal can compare them exactly.
	/// </summary>
	static readonly Color red = new Color(1f, 0f, 0f, 1f);
	static readonly Color green = new Color(0f, 1f, 0f, 1f);
	static readonly Color blue = new Color(0f, 0f, 1f, 1f);

	/// <summary>Reads an 8-bit RGBA PNG back into rows of pixels, bottom row first as textures hold them.</summary>
	static Color[] readPNG(string file, out int width, out int height)
	{
		byte[] png = File.ReadAllBytes(file);
		// The eight-byte PNG signature must open the file, or the test fails here before any chunk
		// parsing.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[0..8]);
		MemoryStream data = new MemoryStream();
		width = height = 0;
		// Every chunk is a 4-byte big-endian length, a 4-byte type, the data and a 4-byte CRC, so
		// the next chunk starts length + 12 bytes on. CRCs are not checked.
		for(int at = 8; at < png.Length;)
		{
			int length = (png[at] << 24) | (png[at + 1] << 16) | (png[at + 2] << 8) | png[at + 3];
			string type = System.Text.Encoding.ASCII.GetString(png, at + 4, 4);
			if(type == "IHDR")
			{
				// IHDR data starts at at + 8 with a 4-byte big-endian width and then a 4-byte
				// height. Only the low two bytes of each are read, which covers sizes up to 65535.
				width = (png[at + 10] << 8) | png[at + 11];
				height = (png[at + 14] << 8) | png[at + 15];
			}
			if(type == "IDAT")
			{
				// Image data may be split over several IDAT chunks, and they form one zlib stream
				// only when joined in order.
				data.Write(png, at + 8, length);
			}
			at += length + 12;
		}
		// The stream must be rewound after writing, or the decompressor would start reading at the
		// end and produce nothing.
		data.Position = 0;
		MemoryStream raw = new MemoryStream();
		new ZLibStream(data, CompressionMode.Decompress).CopyTo(raw);
		byte[] bytes = raw.ToArray();
		Color[] pixels = new Color[width * height];
		for(int y = 0; y < height; y++)
		{
			// Each scanline is one filter byte followed by width * 4 RGBA bytes. For a
			// 2-pixel-wide image that is 9 bytes per row, so row 1 starts at byte 9.
			int row = y * (width * 4 + 1);
			// Only filter type 0 (no filtering) is decoded. A writer that filtered its rows would
			// fail this assert rather than yield wrong colours.
			Assert.Equal(0, bytes[row]);
			for(int x = 0; x < width; x++)
			{
				int p = row + 1 + x * 4;
				// PNG rows run top first. With height 2, PNG row 0 lands at index (2 - 1 - 0) *
				// width, which is texture row 1, the top row.
				pixels[(height - 1 - y) * width + x] = new Color(bytes[p] / 255f, bytes[p + 1] / 255f, bytes[p + 2] / 255f, bytes[p + 3] / 255f);
			}
		}
		return pixels;
	}

	/// <summary>
	/// Builds a uniformly coloured texture of the given size and name. The name matters to the
	/// rename test, which sorts by it.
	/// </summary>
	static Texture2D filled(string name, int width, int height, Color color)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		Color[] pixels = new Color[width * height];
		Array.Fill(pixels, color);
		texture.SetPixels(pixels);
		return texture;
	}

	/// <summary>
	/// Resets the Host so objects from earlier tests are gone, adds a camera, then attaches the
	/// tool under test to a new object.
	/// </summary>
	static T tool<T>(string name) where T : Component
	{
		Host.Reset();
		Boot.camera();
		return Boot.add<T>(new GameObject(name));
	}

	[Fact]
	public void renamePNGsSortsByTheNumberInTheNameAndWritesNumberedFiles()
	{
		string folder = Game.newFolder() + "/";
		renamePNGs rename = tool<renamePNGs>("Rename");
		// The textures are passed out of order. With sortByName and baseName "eye_", the number
		// after the base orders them, so frame0 must be eye_0 (red) and frame2 eye_2 (blue).
		rename.useTextures = new Texture2D[] { filled("eye_2", 2, 2, blue), filled("eye_0", 2, 2, red), filled("eye_1", 2, 2, green) };
		rename.baseName = "eye_";
		rename.sortByName = true;
		rename.savePath = folder;
		rename.saveName = "frame";
		rename.process = true;

		Host.RunFrame();

		int width, height;
		Assert.Equal(red, readPNG(folder + "frame0.png", out width, out height)[0]);
		// Index 3 is the top-right pixel of the 2x2 image. Any pixel would do, since the texture
		// is uniform.
		Assert.Equal(green, readPNG(folder + "frame1.png", out width, out height)[3]);
		Assert.Equal(blue, readPNG(folder + "frame2.png", out width, out height)[0]);
		// process is cleared after the run, so the tool acts once per request rather than on every
		// frame.
		Assert.False(rename.process);
	}

	[Fact]
	public void splitTextureCutsTheSheetIntoTilesFromTheTopLeft()
	{
		string folder = Game.newFolder() + "/";
		Texture2D sheet = filled("sheet", 4, 2, red);
		// Texture y grows upward, so (0, 1) is the top-left pixel and (3, 0) below is the
		// bottom-right one.
		sheet.SetPixel(0, 1, green);
		sheet.SetPixel(3, 0, blue);
		SplitTexture split = tool<SplitTexture>("Split");
		split.useTexture = sheet;
		// Two columns and one row cut the 4x2 sheet into two 2x2 tiles. tile0 covers x 0..1: its
		// bottom row is red, red and its top row is green, red, giving [red, red, green, red] in
		// readPNG order. tile1 covers x 2..3, giving [red, blue, red, red].
		split.columns = 2;
		split.rows = 1;
		split.savePath = folder;
		split.saveName = "tile";
		split.process = true;

		Host.RunFrame();

		int width, height;
		Color[] first = readPNG(folder + "tile0.png", out width, out height);
		Assert.Equal(2, width);
		Assert.Equal(2, height);
		Assert.Equal(new Color[] { red, red, green, red }, first);
		Assert.Equal(new Color[] { red, blue, red, red }, readPNG(folder + "tile1.png", out width, out height));
	}

	[Fact]
	public void paintOnTextureDrawsALineUnderTheMouseAndSavesTextureAndScreen()
	{
		string folder = Game.newFolder() + "/";
		Host.Reset();
		Boot.camera();
		Texture2D canvas = filled("canvas", 8, 8, new Color(1f, 1f, 1f, 1f));
		PaintOnTexture paint = null;
		Host.Build(delegate()
		{
			GameObject plane = new GameObject("Canvas");
			// The plane is scaled 4x; the two pointAt positions below are given in world space
			// over it.
			plane.transform.localScale = new Vector3(4f, 4f, 1f);
			Boot.add<MeshRenderer>(plane).material.SetTexture("_MainTex", canvas);
			paint = Boot.add<PaintOnTexture>(plane);
			paint.paintColor = red;
			paint.paintingActive = true;
			paint.savePath = folder;
		});

		Game.pointAt(new Vector3(-1.5f, -1.5f, 0f));
		// The button stays held across both frames, so the second position is joined to the first.
		// The asserts expect x 1..7 of texture row 1 (indices 8..15) to be red, x 0 to stay white,
		// and (3, 2) at index 19 to stay white.
		Input.SetButton("Input1", true);
		Host.RunFrame();
		Game.pointAt(new Vector3(1.5f, -1.5f, 0f));
		Host.RunFrame();
		Input.SetButton("Input1", false);
		// The canvas image is written as saveName plus "_painted" and the screen capture as
		// saveName plus "_screen". Each flag gets its own frame.
		paint.saveName = "canvas";
		paint.saveToDisk = true;
		Host.RunFrame();
		paint.saveScreenToDisk = true;
		Host.RunFrame();

		int width, height;
		Color[] saved = readPNG(folder + "canvas_painted.png", out width, out height);
		for(int x = 0; x < 8; x++)
		{
			Assert.Equal(x >= 1 && x <= 7 ? red : new Color(1f, 1f, 1f, 1f), saved[8 + x]);
		}
		Assert.Equal(new Color(1f, 1f, 1f, 1f), saved[16 + 3]);
		// The screen capture's pixel count divided by Screen.height must equal Screen.width, so
		// the image has the screen's size.
		Assert.Equal(Screen.width, readPNG(folder + "canvas_screen.png", out width, out height).Length / Screen.height);
	}

	[Fact]
	public void removeAllComponentsStripsScriptsAndSoundsThenItself()
	{
		Host.Reset();
		GameObject root = new GameObject("Root");
		// The sound and the script sit on a child while the remover sits on the root, so the
		// removal has to reach down the hierarchy.
		GameObject child = Boot.child(root, "Child", Vector3.zero);
		Boot.add<AudioSource>(child);
		Boot.add<PlotHighlight>(child);
		RemoveAllComponentsOfType remover = Boot.add<RemoveAllComponentsOfType>(root);
		remover.removeScripts = true;
		remover.removeAudioSource = true;

		Host.RunFrame();

		Assert.Null(child.GetComponent<PlotHighlight>());
		Assert.Null(child.GetComponent<AudioSource>());
		// After stripping the others, the remover takes itself off the root as well.
		Assert.Null(root.GetComponent<RemoveAllComponentsOfType>());
	}

	[Fact]
	public void editorTextPreviewsAnIdFromTheEnglishFileThenLeaves()
	{
		Host.Reset();
		// dataPath points at the test data so the English text file can be found. Clearing
		// Global.gameText makes the preview load it rather than reuse text from another test.
		Application.dataPath = Game.dataPath;
		Global.gameText = null;
		GameObject go = new GameObject("Preview");
		TextMesh mesh = Boot.add<TextMesh>(go);
		OBLEVIOText text = Boot.add<OBLEVIOText>(go);
		OBLEVIOEditorText preview = Boot.add<OBLEVIOEditorText>(go);
		// The id follows the "getTextFromID->" prefix; the preview writes the looked-up string
		// into the TextMesh and then removes itself.
		preview.textIDString = "getTextFromID->hintTent_Text";

		Host.RunFrame();

		Assert.Equal("Put up a tent", mesh.text);
		Assert.Null(go.GetComponent<OBLEVIOEditorText>());
	}

	[Fact]
	public void framesPerSecondShowsTheFrameRateEveryFifthFrame()
	{
		Host.Reset();
		TextMesh mesh = Boot.add<TextMesh>(new GameObject("FPS"));
		Boot.add<FramesPerSecond>(mesh.gameObject);

		// Nothing is shown during the first four frames. On the fifth, "50.0" matches a
		// 0.02-second frame step (1 / 0.02 = 50), the step another test restores after changing
		// it.
		Host.RunFrames(4);
		Assert.Equal(string.Empty, mesh.text);
		Host.RunFrame();
		Assert.Equal("50.0", mesh.text);
	}

	[Fact]
	public void cameraRetainerKeepsOrDropsItsCameraAcrossALoad()
	{
		Host.Reset();
		GameObject kept = Boot.camera();
		GameObject dropped = Boot.camera();
		// The retainers are added inside Host.Build, as PaintOnTexture is above, and keepCamera is
		// set on each.
		Host.Build(delegate()
		{
			Boot.add<cameraRetainer>(kept).keepCamera = true;
			Boot.add<cameraRetainer>(dropped).keepCamera = false;
		});
		Host.RunFrame();
		Assert.True(kept);
		// A destroyed UnityEngine.Object converts to false, so the dropped camera is gone after
		// the first frame, before any load.
		Assert.False(dropped);

		Application.LoadLevel("next");
		Host.RunFrame();

		Assert.True(kept);
		// The kept camera survives LoadLevel and is still the one Camera.main returns.
		Assert.Same(kept.GetComponent<Camera>(), Camera.main);
	}
}
