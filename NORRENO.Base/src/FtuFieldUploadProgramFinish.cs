/*
 * Signals the end of a firmware upload: it sends the finish command with no payload and accepts
 * any reply, expected to be empty, as success, passing Commands.Ok where other fields pass their
 * read command.
 */
using System.Collections.Generic;

namespace NORRENO.Base
{
    /// <summary>
    /// Kết thúc upload fie firmware file. 
    /// </summary>
    public class FtuFieldUploadProgramFinish : FtuFieldBase
    {
        protected const int LENGTH_ANSWER = 0;
        public FtuFieldUploadProgramFinish()
            : base(Commands.Ok, 
            Commands.UploadFirmwareFinish, 
            LENGTH_ANSWER)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
        }
    }

}
