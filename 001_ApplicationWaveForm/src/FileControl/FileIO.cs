/*
 * Reads text files into arrays of non-empty lines, optionally parsed as doubles, and writes arrays
 * back with one element per line. The loaders return null for a missing file, and LoadFile_Double
 * is built on LoadFile, so blank lines are dropped before parsing.
 */
using System.Linq;
using System.IO;

public class FileControl
{
  static public string[] LoadFile(string filePath)
  {
    string[] dataList = null;
    if (System.IO.File.Exists(filePath))
    {
      dataList = System.IO.File.ReadAllLines(filePath);
      if (dataList != null)
      {
        // Only zero-length lines are removed; a line of spaces is kept.
        dataList = dataList.Where(o => o.Length != 0).ToArray();
      }
    }
    return dataList;
  }
  static public string[][] LoadFiles(string[] fileNames)
  {
    string[][] files = new string[fileNames.Length][];
    for (int i = 0; i < fileNames.Length; i++)
    {
      // A missing file leaves null at its index, so the result has one slot per name.
      files[i] = LoadFile(fileNames[i]);
    }
    return files;
  }

  static public double[] LoadFile_Double(string filePath)
  {
    double[] values = null;
    if (System.IO.File.Exists(filePath) == false)
    {
      return null;
    }
    string[] values_str = LoadFile(filePath);
    if (values_str == null)
    {
      return null;
    }
    int length = values_str.Length;
    values = new double[length];
    for (int i = 0; i < length; i++)
    {
      // double.Parse uses the current culture and throws on a line that is not a number, which
      // ends the whole load.
      values[i] = double.Parse(values_str[i]);
    }
    return values;
  }
  static public void SaveFile(string fileName, string[] dataList)
  {
    using (StreamWriter sw =
      new StreamWriter(fileName))
    {
      foreach (string data in dataList)
      {
        sw.WriteLine(data);
      }
      sw.Close();
    }
  }
  static void SaveFile<T>(string fileName, T[] dataList)
  {
    // A StreamWriter opened on a path overwrites any existing file.
    using (StreamWriter sw =
      new StreamWriter(fileName))
    {
      foreach (T data in dataList)
      {
        sw.WriteLine(data);
      }
      sw.Close();
    }
  }
  static public void SaveFile(string fileName, double[] dataList)
  {
    SaveFile<double>(fileName, dataList);
  }
}
