using System;
using System.IO;
using System.Threading;
using System.IO.Ports;

namespace ConsoleApplication1
{

  class Program
  {  	  

    private static bool _continue;
    private static SerialPort _serialPort;
    private static string value = "";

    public static void Main(){
      //create serial port class and write data to buffer
      _serialPort = new SerialPort("COM1", 9600, Parity.None, 8, StopBits.One);
      _serialPort.ReadTimeout = 500;

      //opens another thread for reading from serial port
      Thread readThread = new Thread(Read);

      //open serial port buffer for interactioin
      _serialPort.Open();
      
      // Set before the thread starts so the read loop's first check sees true.
      _continue = true;
      readThread.Start();

      //actually send command to print the ID card
      _serialPort.WriteLine(String.Format("Print"));

      //sleep for milliseconds, enough time for the printing job to start and send the output stream the to serial port buffer
      Thread.Sleep(500);

      //stop the reading loop once its current read ends.
      _continue = false;
      
      //join the reading thread and close the serial port afterwards.
      readThread.Join();
      _serialPort.Close();
    }

    public static void Read(){
      while (_continue){
	      // Waits up to ReadTimeout for a newline, else checks _continue again; the returned text has no newline, so lines
	      // join in value without separators.
	      string message;
	      try { message = _serialPort.ReadLine(); }
	      catch (TimeoutException) { continue; }
	      value += message;
	      Console.WriteLine(message);
	      //create software stream to write printer output to file.
	      StreamWriter outputFile = new StreamWriter("out.txt");
	      // The writer replaces out.txt on each pass, so the file always holds the whole collected
	      // output, rewritten after every line.
	      outputFile.WriteLine(value);
	      outputFile.Close();    
      } //end of while loop
    }//end of read method
  
  } //end of class Program

}//end of console application
