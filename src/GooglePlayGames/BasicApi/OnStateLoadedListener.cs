using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi {
/// <summary>
/// Callbacks for loading, saving and resolving conflicts of slot-based state.
/// </summary>
public interface OnStateLoadedListener {

  void OnStateLoaded(bool success, int slot, byte[] data);

  // Return local or server copies when there is a conflict.
  byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);

  void OnStateSaved(bool success, int slot);
}
}
