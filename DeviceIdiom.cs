/*
 * Device categories; Unknown comes first, so it is the default value.
 */
namespace ValreFen;

public enum DeviceIdiom { Unknown, Phone, Tablet, Desktop, TV, Watch }
