/*
 * Progress callback for one file, giving the current progress, the total size and the file name.
 */
namespace jalsaRen.Core.Interfaces
{
  public delegate bool ProgressEvent(long currentProgress, long totalFileSize, string fileName);
}
