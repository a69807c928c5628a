/*
 * Event data that carries one recent-file item to its handlers.
 */
using System;

internal class ItemEventArgs : EventArgs
{
  private RecentFileItem item;

  public ItemEventArgs(RecentFileItem item)
  {
    this.item = item;
  }

  public RecentFileItem GetItem()
  {
    return this.item;
  }
}
