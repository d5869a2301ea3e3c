/*
 * Declares the private data shapes used in remote command handling: a read-only command record, a
 * per-call argument bag, and a result that starts out as success. The argument decodes its
 * unmanaged parameter buffer when it is constructed, and reaches the view only through a presenter
 * assigned afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
   internal partial class RemoteCommands
   {
      #region structures
      /// <summary>
      /// Fields are set only by the constructor and exposed through getter-only properties, so a
      /// value never changes after it is built; a default value holds zero in every field.
      /// </summary>
      private struct RemoteCommand
      {
         public CommandNumbers CommandNumber { get { return _CommandNumber; } }
         public int Item1 { get { return _Item1; } }
         public int Item2 { get { return _Item2; } }
         public int Item3 { get { return _Item3; } }
         public int OmitOpe { get { return _OmitOpe; } }

         CommandNumbers _CommandNumber;
         int _Item1;
         int _Item2;
         int _Item3;
         int _OmitOpe;

         public RemoteCommand(CommandNumbers number, int item1, int item2, int item3, int OmitOpe)
         {
            _CommandNumber = number;
            _Item1 = item1;
            _Item2 = item2;
            _Item3 = item3;
            _OmitOpe = OmitOpe;
         }
      }

      private class RemoteCommandArgument
      {
         public RemoteCommandArgument(IntPtr paramBuffer, int bufferLength)
         {
            ParamBuffer = paramBuffer;
            ParamBufferLength = bufferLength;
            // The bytes are copied into a managed string once, here, so later writes to that
            // memory don't reach ParamString; a negative length makes this call throw.
            ParamString = Marshal.PtrToStringAnsi(ParamBuffer, ParamBufferLength);
         }

         /// <summary>
         /// Reads through Presenter on every access, so Presenter must be assigned first or this
         /// throws a NullReferenceException.
         /// </summary>
         public WaveFormResult WaveFormResult { get { return Presenter.ScopeMainView; } }
         public ScopePresenter Presenter { get; set; }
         public CommandNumbers CommandNumber { get; set; }
         public Int32 Count { get; set; }
         public Double Param1 { get; set; }
         public Double Param2 { get; set; }
         public Double Param3 { get; set; }
         public String ParamString { get; private set; }

         public Int32 CommandArg1 { get; set; }
         public Int32 CommandArg2 { get; set; }
         public Int32 CommandArg3 { get; set; }

         public Scope.ChannelType ChannelType { get; set; }
         public Scope.Channel Channel { get; set; }
         public List<Scope.Channel> AllChannelList { get; set; }

         private IntPtr ParamBuffer { get; set; }
         private Int32 ParamBufferLength { get; set; }
      }

      private class RemoteCommandResult
      {
         /// <summary>
         /// A single instance shared by every caller; it keeps the default values only while no
         /// caller assigns to its properties.
         /// </summary>
         public static readonly RemoteCommandResult Empty = new RemoteCommandResult();

         public RemoteCommandResult()
         {
            // Starts as success with no text and no byte payload until a handler fills them in.
            this.ErrorCode = AppMngWrapper.AMReturnCodes.AM_SUCCESS;
            this.QueryRespose = String.Empty;
            this.ResponseBytes = null;
         }

         public AppMngWrapper.AMReturnCodes ErrorCode { get; set; }
         public String QueryRespose { get; set; }
         public byte[] ResponseBytes { get; set; }
      }
      #endregion
   }
}
