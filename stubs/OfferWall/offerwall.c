/* Stand-in for the iOS offer-wall SDKs (Waps and MobiSage) that the game reaches through
 * DllImport("__Internal"); Stubs.csproj builds it into lib__Internal.so beside the programs.
 * Only the functions src reaches, plus _registerUnitySendMessage for the host (UnitySendMessageBridge.cs) and
 * _testFinishOffers for a test. Nothing goes over the network: each SDK keeps an init flag and a points balance;
 * showing a wall only reports the balance, and no offer is ever finished here, so the walls pay nothing unless a
 * test's own call credits points. Balances are answered as "Waps#N" / "MobiSage#N" (-1: balance
 * unreadable, here the SDK was never initialised) to OfferWallManager.callBackGetPoints on the object named by
 * _setGameObjectName; the C# side compares the balance with the spend, so spending more than the balance
 * answers as a failed spend, and only then charges it with _costPoints*. */
#include <stdio.h>

#define POINTS_UNREADABLE -1

typedef void (*UnitySendMessageFunc)(const char *objectName, const char *methodName, const char *message);

typedef struct
{
	const char *name;
	int init;
	int points;
} OfferWall;

static UnitySendMessageFunc mSendMessage;
static char mObjectName[256];
static OfferWall mWaps = { "Waps", 0, 0 };
static OfferWall mMobiSage = { "MobiSage", 0, 0 };

static void Log(const char *sdk, const char *what, const char *text)
{
	printf("[offerwall] %s %s %s\n", sdk, what, text ? text : "");
	fflush(stdout);
}

static void SendPoints(OfferWall *wall)
{
	char msg[64];
	snprintf(msg, sizeof(msg), "%s#%d", wall->name, wall->init ? wall->points : POINTS_UNREADABLE);
	if (mSendMessage == NULL || mObjectName[0] == '\0')
	{
		Log(wall->name, "no receiver for", msg);
		return;
	}
	mSendMessage(mObjectName, "callBackGetPoints", msg);
}

static void Init(OfferWall *wall, const char *id)
{
	wall->init = 1;
	Log(wall->name, "init", id);
}

static void Show(OfferWall *wall)
{
	if (!wall->init)
	{
		Log(wall->name, "show:", "not initialised");
		return;
	}
	SendPoints(wall);
}

/* Charges a spend the C# side has already checked against the balance; answers nothing, as it is called
 * from inside the balance callback. */
static void Cost(OfferWall *wall, int value)
{
	if (value > 0 && value <= wall->points)
	{
		wall->points -= value;
	}
}

void _registerUnitySendMessage(UnitySendMessageFunc callback)
{
	mSendMessage = callback;
}

void _setGameObjectName(const char *gameObjectName)
{
	snprintf(mObjectName, sizeof(mObjectName), "%s", gameObjectName ? gameObjectName : "");
}

void _connectInitWaps(const char *appID, const char *channel)
{
	Init(&mWaps, appID);
}

void _offerShow(void)
{
	Show(&mWaps);
}

void _spendPoints(int pointsValue)
{
	SendPoints(&mWaps);
}

void _costPoints(int pointsValue)
{
	Cost(&mWaps, pointsValue);
}

/* For a test only: offers worth pointsValue were finished on the Waps wall. */
void _testFinishOffers(int pointsValue)
{
	mWaps.points += pointsValue;
}

void showAlertMessageWaps(const char *error)
{
	Log(mWaps.name, "alert:", error);
}

void _connectInitMobiSage(const char *publishID, const char *URLScheme)
{
	Init(&mMobiSage, publishID);
}

void _offerShowMObiSage(void)
{
	Show(&mMobiSage);
}

void _spendPointsMobiSage(int pointsValue)
{
	SendPoints(&mMobiSage);
}

void _costPointsMobiSage(int pointsValue)
{
	Cost(&mMobiSage, pointsValue);
}

void showAlertMessageMobiSage(const char *error)
{
	Log(mMobiSage.name, "alert:", error);
}

int isInitOfferWall(void)
{
	return mMobiSage.init;
}
