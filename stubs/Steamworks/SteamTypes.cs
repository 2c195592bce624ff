// Stand-in for the Steam client API (Steamworks): the id and result types.
namespace Steamworks {
    public struct CSteamID {
        public ulong m_SteamID;

        public CSteamID(ulong id) {
            m_SteamID = id;
        }

        public override string ToString() {
            return m_SteamID.ToString();
        }
    }

    public struct AppId_t {
        public uint m_AppId;

        public AppId_t(uint id) {
            m_AppId = id;
        }

        public override string ToString() {
            return m_AppId.ToString();
        }
    }

    /// <summary>A game id; for a plain app it is the app id itself.</summary>
    public struct CGameID {
        public ulong m_GameID;

        public CGameID(AppId_t appId) {
            m_GameID = appId.m_AppId;
        }

        public static explicit operator ulong(CGameID id) {
            return id.m_GameID;
        }

        public override string ToString() {
            return m_GameID.ToString();
        }
    }

    public enum EResult {
        k_EResultNone = 0,
        k_EResultOK = 1,
        k_EResultFail = 2,
        k_EResultInvalidParam = 8
    }
}
