// Stand-in for the AlienFX (LightFX) managed wrapper, AlienFXManagedWrapper (no AlienFX lighting
// hardware or driver is here; this is not the real service). Initialising finds no system, so the
// controller stays uninitialised: it reports no devices and lights nothing.
using System.Text;

namespace AlienFXManagedWrapper
{
	public enum LFX_Result
	{
		LFX_Success = 0,
		LFX_Failure = 1,
		LFX_Error_NoInit = 2,
	}

	public enum LFX_DeviceType
	{
		LFX_DevType_Unknown = 0,
	}

	public static class LFX_Position
	{
		public const uint LFX_ALL = 0x07FFFFFFu;
	}

	public struct LFX_ColorStruct
	{
		public byte brightness;
		public byte red;
		public byte green;
		public byte blue;
	}

	public static class LFX
	{
		/// <summary>Splits a 0xAARRGGBB colour into brightness, red, green and blue.</summary>
		public static LFX_ColorStruct MakeColorStruct(int color)
		{
			LFX_ColorStruct result;
			result.brightness = (byte)((color >> 24) & 0xFF);
			result.red = (byte)((color >> 16) & 0xFF);
			result.green = (byte)((color >> 8) & 0xFF);
			result.blue = (byte)(color & 0xFF);
			return result;
		}
	}

	public interface ILightFXController
	{
		LFX_Result LFX_Initialize();
		LFX_Result LFX_Release();
		LFX_Result LFX_Reset();
		LFX_Result LFX_Update();
		LFX_Result LFX_Light(uint position, uint color);
		LFX_Result LFX_GetNumDevices(out uint numDevices);
		LFX_Result LFX_GetDeviceDescription(uint devIndex, StringBuilder devDesc, int devDescSize, ref LFX_DeviceType devType);
		LFX_Result LFX_GetNumLights(uint devIndex, ref uint numLights);
	}

	public class LightFXController : ILightFXController
	{
		/// <summary>No AlienFX system is present, so initialising fails.</summary>
		public LFX_Result LFX_Initialize()
		{
			return LFX_Result.LFX_Failure;
		}

		public LFX_Result LFX_Release()
		{
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_Reset()
		{
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_Update()
		{
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_Light(uint position, uint color)
		{
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_GetNumDevices(out uint numDevices)
		{
			numDevices = 0u;
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_GetDeviceDescription(uint devIndex, StringBuilder devDesc, int devDescSize, ref LFX_DeviceType devType)
		{
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_GetNumLights(uint devIndex, ref uint numLights)
		{
			numLights = 0u;
			return LFX_Result.LFX_Error_NoInit;
		}
	}
}
