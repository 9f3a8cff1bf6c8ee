/*
 * Declares the private types that the partial form class shares: step sequences for the download,
 * upload and reply-handling logic, the status codes a reply can carry, two log modes and a counter
 * pair.
 */
using System.Windows.Forms;

namespace tov_vista
{
    public partial class TOVConfig : Form
    {
        /// <summary>
        /// ST_IDLE is pinned to 0, so a field of this type that was never assigned starts idle.
        /// </summary>
        private enum DownloadStateEnum
        {
            ST_IDLE = 0,
            ST_TX_PRE,
            ST_WAIT_OK_PRE,
            ST_TX,
            ST_WAIT_OK
        };

        private enum UploadStateEnum
        {
            ST_IDLE = 0,
            ST_TX_PRE,
            ST_WAIT_OK_PRE,
            ST_TX,
            ST_WAIT_OK
        };

        private enum RxStateEnum
        {
            ST_IDLE = 0,
            ST_WAIT_GETTIME,
            ST_WAIT_OK,
            ST_WAIT_UPLOAD,
            ST_WAIT_EXCEPTION,
            ST_WAIT_TRANSACTION
        };

        private enum RxStatusEnum
        {
            /// <summary>
            /// The values are the status byte of the unit's "55AA op st FF" reply, which is cast to
            /// this type.
            /// </summary>
            COMMAND_ERROR_PARA = 0,
            COMMAND_ERROR_UNKNOWN = 1,
            COMMAND_TIMEOUT= 2,
            COMMAND_OK = 3,        
        }

        private enum log_mode_enum { 
            /// <summary>
            /// Numbering starts at 1, so the default value 0 matches neither mode.
            /// </summary>
            Exception = 1,
            Transaction=2,        
        }

        private struct timer_struct
        {
            public uint MAX_COUNT;
            public uint count;

            /// <summary>
            /// A default-constructed timer_struct leaves both MAX_COUNT and count at zero.
            /// </summary>
            public timer_struct(uint MAX_COUNT, uint count)
            {
                this.MAX_COUNT = MAX_COUNT;
                this.count = count;
            }
        }
    }
}
