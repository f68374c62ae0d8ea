/*
 * TriggerType names the kinds of trigger event that TriggerInfo carries.
 */
global using TriggerType = TriggerInfo.Type;
