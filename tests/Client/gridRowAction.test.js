/* A grid's toolbar action on the selected row: the row's dates go on as the handler reads them back
   (the Renewable Pledges grid's Renew, whose rows carry LastPaymentScheduleDueDate). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test('a toolbar action posts its selected grid row with the row\'s dates as ISO text', async () => {
    const view = {
        DataFields: { ParentTitle: { PropertyName: 'ParentTitle', Type: 'string' } },
        States: { RENEWABLEPLEDGES: { Command: 'RENEWABLEPLEDGES', LayoutCommand: 'RENEWABLEPLEDGESFORM' } },
        Actions: { Renew: { Command: 'RENEW', ActionType: 'action', HasMethod: true, Selection: { Required: true } } },
        Layouts: { RENEWABLEPLEDGESFORM: { LayoutCommand: 'RENEWABLEPLEDGESFORM', Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'ParentTitle' }] }] } }
    };
    const { $, $tw, posts } = load(fields => {
        if (fields.view) return view;
        return { List: [{ DonationID: 'd1', ParentTitle: 'Mary', LastPaymentScheduleDueDate: 'new Date(1826150400000)' }], Count: 1 };
    });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'DonationView', 'RENEWABLEPLEDGES', {});
    await new Promise(r => setTimeout(r, 250));
    const inst = el.data('tw-inst');
    inst.selected = inst.data[0];
    $tw.invoke(inst, 'Renew');
    await new Promise(r => setTimeout(r, 250));

    const renew = JSON.parse(posts.filter(p => p.action && JSON.parse(p.action).Command === 'RENEW')[0].parameters);
    assert.strictEqual(renew.DonationID, 'd1');
    assert.strictEqual(renew.LastPaymentScheduleDueDate, new Date(1826150400000).toISOString().substring(0, 19));
});
