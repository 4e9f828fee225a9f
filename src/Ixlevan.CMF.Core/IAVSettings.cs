/*
 * Contract for listing speaker, camera and microphone devices as DeviceInfo, testing a chosen
 * speaker or microphone, and releasing a held device.
 */
using Ixlevan.CMF.Core.Shared.AudioVideo;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Core
{
    public interface IAVSettings
    {
        Task<List<DeviceInfo>> GetDeviceSpeakerList();
        Task<List<DeviceInfo>> GetDeviceCameraList();
        Task<List<DeviceInfo>> GetDeviceMicrophoneList();

        Task PlayTestAudioToTestSpeaker(DeviceInfo selectedSpeaker);
        Task TestMicrophone(DeviceInfo selectedMicrophone);
        void ReleaseDevice();


    }
}
