/// <summary>
/// Declares the small contracts used across the game: buying and ownership, collecting a Spoot,
/// stepping through player items, saving and loading, and receiving each stage of a Tapjoy event's
/// send, content and request cycle.
/// </summary>
interface IBuyable {
    bool Buy();
    void SetOwn(bool ownerShip);
}

public interface ICollectorManager {
    void Collect(Spoot spootToColect);
}

public interface IItemsContainer {
    void Next();
    void Previous();
    PlayerItem GetPlayerItem();
}

interface ISaveLoad {
    void Save();
    int Load();
}

public interface ITapjoyEvent {
    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
    void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
    void ContentDidAppear(TapjoyEvent tapjoyEvent);
    void ContentDidDisappear(TapjoyEvent tapjoyEvent);
    void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}
