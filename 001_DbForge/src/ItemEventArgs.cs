using System;

internal class ItemEventArgs : EventArgs
{
  private anf item;

  public ItemEventArgs(anf item)
  {
    this.item = item;
  }

  public anf GetItem()
  {
    return this.item;
  }
}
