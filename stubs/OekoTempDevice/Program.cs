// Stand-in for the OekoTemp controller (a device that is not on this machine), not part of the
// program. It answers the program's requests on one end of a serial link from a state file.
//
// Usage: mono OekoTempDevice.exe <port path> <state file>
//
// The state file holds one line each "T;...", "D;..." and "P;..." in the wire format. "T", "D" and
// "P" are answered with the matching line as the file holds it at that moment; "W;p0;...;p550"
// replaces the file's P line with "P;p0;...;p550" and is answered with "W". Any other request gets
// no answer. Every message ends with '\r'.
using System;
using System.IO;
using System.Text;

namespace OekoTempDevice
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: OekoTempDevice <port path> <state file>");
                return 2;
            }
            string stateFile = args[1];
            // One stream each way: Mono's FileStream mixes up its buffer when one stream on a pty
            // both reads and writes.
            using (FileStream input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (FileStream port = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                StringBuilder request = new StringBuilder();
                int b;
                while ((b = input.ReadByte()) >= 0)
                {
                    if (b != '\r')
                    {
                        request.Append((char)b);
                        continue;
                    }
                    string answer = Answer(request.ToString(), stateFile);
                    request.Length = 0;
                    if (answer != null)
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(answer + "\r");
                        port.Write(bytes, 0, bytes.Length);
                        port.Flush();
                    }
                }
            }
            return 0;
        }

        static string Answer(string request, string stateFile)
        {
            string[] lines = File.ReadAllLines(stateFile);
            if (request == "T" || request == "D" || request == "P")
            {
                foreach (string line in lines)
                {
                    if (line.StartsWith(request + ";"))
                    {
                        return line;
                    }
                }
                return null;
            }
            if (request.StartsWith("W;"))
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].StartsWith("P;"))
                    {
                        lines[i] = "P" + request.Substring(1);
                    }
                }
                File.WriteAllLines(stateFile, lines);
                return "W";
            }
            return null;
        }
    }
}
